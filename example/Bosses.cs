using UnityEngine;

/// <summary>
/// Each level's boss, at the end of the level: levels 2 to 16 hold one each (example/Bosses*.cs).
/// </summary>
public static partial class Scene
{
	static partial void PlaceBoss(int index, GameObject control)
	{
		switch (index)
		{
		case 2: Boss2(control); break;
		case 3: Boss3(control); break;
		case 4: Boss4(control); break;
		case 5: Boss5(control); break;
		case 6: Boss6(control); break;
		case 7: Boss7(control); break;
		case 8: Boss8(control); break;
		case 9: Boss9(control); break;
		case 10: Boss10(control); break;
		case 11: Boss11(control); break;
		case 12: Boss12(control); break;
		case 13: Boss13(control); break;
		case 14: Boss14(control); break;
		case 15: Boss15(control); break;
		case 16: Boss16(control); break;
		}
	}

	static partial void Boss2(GameObject control);
	static partial void Boss3(GameObject control);
	static partial void Boss4(GameObject control);
	static partial void Boss5(GameObject control);
	static partial void Boss6(GameObject control);
	static partial void Boss7(GameObject control);
	static partial void Boss8(GameObject control);
	static partial void Boss9(GameObject control);
	static partial void Boss10(GameObject control);
	static partial void Boss11(GameObject control);
	static partial void Boss12(GameObject control);
	static partial void Boss13(GameObject control);
	static partial void Boss14(GameObject control);
	static partial void Boss15(GameObject control);
	static partial void Boss16(GameObject control);

	/// <summary>
	/// A boss shell that flies straight (way1) or homes on the player for a while (way2), with
	/// the boss damage it carries.
	/// </summary>
	static GameObject BossShell(string name, BulletMove.MoveWay way, float speed = 15)
	{
		GameObject shell = Engine.Prefab(name);
		With<BulletMove>(shell, b => {
			b.Demage = new int[0];
			b.moveWay = way;
			b.speed = speed;
			b.findPlayerTime = 0.5f;
			b.trackTime = 3;
			b.expEffect = enemyExplode;
			b.explodeParticle = enemyExplode.transform;
		});
		Box(shell, Vector3.one);
		Dress(shell);
		return shell;
	}
}
