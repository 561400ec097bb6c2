using UnityEngine;

/// <summary>
/// The level scenes: what each level's scene file holds.
/// </summary>
public static partial class Scene
{
	static void LoadScene(int index, string name)
	{
		if (index >= 1 && index <= 17)
		{
			GameObject control = BuildLevel(index);
			PlaceEnemies(index, control);
			PlaceBoss(index, control);
			PlaceScenery(index);
			if (index == 17)
				PlaceEndless(control);
		}
	}

	/// <summary>
	/// The level's spawners and enemies (example/Enemies.cs).
	/// </summary>
	static partial void PlaceEnemies(int index, GameObject control);

	/// <summary>
	/// The level's boss (example/Bosses.cs).
	/// </summary>
	static partial void PlaceBoss(int index, GameObject control);

	/// <summary>
	/// The objects every level holds: the camera rig "Control" with its camera and the trigger
	/// that wakes what comes into view.
	/// </summary>
	static GameObject BuildLevel(int index)
	{
		GameObject control = Obj("Control", null, "Control");
		// Level03_03's boss takes its stand at z 920 (Level03_3Boss), so that level's rig starts near it.
		control.transform.position = new Vector3(0, 100, index == 7 ? 880 : 0);
		Add<Control>(control);
		GameObject camera = Obj("Main Camera", control, "MainCamera");
		camera.transform.localRotation = Quaternion.Euler(90, 0, 0);
		camera.AddComponent<Camera>();
		GameObject trigger = Obj("Trigger", control, "Trigger");
		trigger.transform.localPosition = new Vector3(0, -100, 70);
		Box(trigger, new Vector3(120, 300, 20));
		// Level 1 dives once its second wave (10 s) has gone by and climbs back before its end (40 s).
		if (index == 1)
		{
			Obj("ControlDown", null).AddComponent<ControlDown>().transform.position = new Vector3(0, 0, 105);
			Obj("ControlUp", null).AddComponent<ControlUp>().transform.position = new Vector3(0, 0, 170);
			Obj("LevelEnd", null).AddComponent<LevelOver>().transform.position = new Vector3(0, 0, 150);
		}
		return control;
	}
}
