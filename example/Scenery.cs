using UnityEngine;

/// <summary>
/// The scenery of the level scenes: scrolling water, flags, fires, smoke, lights and a boat on its
/// path (level 1 holds one of each), and level 13's hazards.
/// </summary>
public static partial class Scene
{
	static void PlaceScenery(int index)
	{
		if (index == 13)
			PlaceHazards();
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

	/// <summary>
	/// Level 13's hazards on the ground ahead: a lightning storm that strikes in turns, a flame vent
	/// whose sparks burn the plane over it, and an electric bolt that homes on the plane.
	/// </summary>
	static void PlaceHazards()
	{
		shandian storm = Piece("Storm", new Vector3(6, 70, 50)).AddComponent<shandian>();
		storm.flashLighting = Prefab("FlashLighting", typeof(ParticleEmitter));
		Box(storm.gameObject, new Vector3(6, 10, 6));
		Piece("Flame", new Vector3(-20, 0, 70)).AddComponent<ParticleEmitter>().emit = true;
		GameObject.Find("Flame").AddComponent<ParticleCollider>();
		ElectricArc arc = Add<ElectricArc>(Piece("Arc", new Vector3(8, 70, 12)));
		arc.transform.rotation = Quaternion.Euler(0, 180, 0);
		arc.bulletSpeed = 5;
		arc.shandian.gameObject.AddComponent<ChangeTextrue>();
		Dress(arc.gameObject);
		Box(arc.gameObject, new Vector3(2, 2, 2));
		Piece("Tesla", new Vector3(30, 0, 40)).AddComponent<lineLinghting>().mat = Engine.Asset<Material>("lightning");
	}

	static GameObject Piece(string name, Vector3 position)
	{
		GameObject go = Obj(name, null);
		go.transform.position = position;
		Dress(go);
		return go;
	}
}
