using UnityEngine;

/// <summary>
/// The scenery of the level scenes: scrolling water, flags, fires, smoke, lights and a boat on its
/// path (level 1 holds one of each).
/// </summary>
public static partial class Scene
{
	static void PlaceScenery(int index)
	{
		if (index != 1)
			return;
		Piece("Sea", Vector3.zero).AddComponent<TextrueMove>();
		Piece("Flag", new Vector3(-20, 0, 30)).AddComponent<TexMove>();
		Piece("Fire", new Vector3(20, 0, 40)).AddComponent<tex4>();
		Piece("Smoke", new Vector3(20, 5, 40)).AddComponent<Tex8>().texts = Assets<Texture>("smoke", 8);
		Piece("Blast", new Vector3(-20, 0, 60)).AddComponent<tex9>();
		LightPlan light = Piece("Light", new Vector3(-25, 0, 50)).AddComponent<LightPlan>();
		light._thisTransform = light.transform;
		light.index = 2;
		Piece("Beacon", new Vector3(25, 0, 70)).AddComponent<ChangeTextrue>();
		Move boat = Piece("PathBoat", new Vector3(-30, 0, 100)).AddComponent<Move>();
		boat.path = Children<Transform>(Obj("BoatPath", null), "point", 3);
		for (int i = 0; i < boat.path.Length; i++)
			boat.path[i].position = new Vector3(-30 + 20 * i, 0, 130 + 40 * i);
	}

	static GameObject Piece(string name, Vector3 position)
	{
		GameObject go = Obj(name, null);
		go.transform.position = position;
		Dress(go);
		return go;
	}
}
