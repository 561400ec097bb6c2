using UnityEngine;

/// <summary>
/// The endless level (scene 17): the rig and InfinitLevelNpcCreate with the planes it sends and the
/// five bosses whose code knows endless mode.
/// </summary>
public static partial class Scene
{
	static void PlaceEndless(GameObject control)
	{
		EnemyPrefabs();
		rig = control.transform.position;
		GameObject endless = Obj("InfinitLevelNpcCreate", null);
		InfinitLevelNpcCreate npc = endless.AddComponent<InfinitLevelNpcCreate>();
		NPCPlaneMotion motion = enemyPlane.GetComponent<NPCPlaneMotion>();
		// InfinitLevelNpcCreate spawns them unturned (Quaternion.identity): the path that flies down
		// the screen whatever the heading brings them to the player.
		motion._path = PATH.HELICOPTER;
		motion.IsBullet = true;
		motion.IsPlayer = true;
		motion.BulletCount = 3;
		motion.BulletTime = 0.5f;
		npc.NPCPlanes = new GameObject[] { enemyPlane };
		npc.DUPlanes = new GameObject[] { bomber };
		npc.Boss = new GameObject[] { L2Boss03ControlPrefab(), L3Boss2Prefab(), L4Boss1Prefab(), Level04Boss02Prefab(), L5Boss1Prefab() };
		Ground();
	}
}
