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

	// ---- the bosses' building blocks ----

	/// <summary>
	/// The prefab's instance in the level, named as the prefab, as a scene holds it.
	/// </summary>
	static GameObject PlaceBossAt(GameObject prefab, Vector3 position)
	{
		GameObject boss = (GameObject)Object.Instantiate(prefab, position, prefab.transform.rotation);
		boss.name = prefab.name;
		return boss;
	}

	/// <summary>
	/// A boss's bullet, with its damage for each chapter.
	/// </summary>
	static GameObject BossBullet(string name)
	{
		GameObject bullet = Engine.Prefab(name);
		With<NPCBullet>(bullet, b => b.Demage = new int[] { 6, 7, 8, 9, 10, 11 });
		Box(bullet, Vector3.one);
		Dress(bullet);
		return bullet;
	}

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

	/// <summary>
	/// A point that fires down the screen, toward the player.
	/// </summary>
	static Transform BossFirePoint(GameObject parent, string name, Vector3 local)
	{
		Transform t = Obj(name, parent).transform;
		t.localPosition = local;
		t.localRotation = Quaternion.Euler(0, 180, 0);
		return t;
	}

	/// <summary>
	/// Fire points on the part, each named FirePoint.
	/// </summary>
	static Transform[] BossFirePoints(GameObject part, params Vector3[] points)
	{
		Transform[] list = new Transform[points.Length];
		for (int i = 0; i < points.Length; i++)
			list[i] = BossFirePoint(part, "FirePoint", points[i]);
		return list;
	}

	/// <summary>
	/// An attack on owner, off until its boss starts it, firing bursts of that many shots from
	/// those points.
	/// </summary>
	static Attack BossGun(GameObject owner, GameObject bullet, int continuous, params Transform[] points)
	{
		Attack a = With<Attack>(owner, x => {
			x.bullet = bullet;
			x.firePoint = points;
			x.continuous = continuous;
		});
		a.enabled = false;
		return a;
	}

	/// <summary>
	/// A hit block of a boss (BoxCollision), the child of that name at that place, or the boss itself
	/// where no name is given: on the Enemy layer but not yet tagged Enemy, smoking when half gone
	/// (its blood 100 where its boss sets it when it starts).
	/// </summary>
	static Transform HitBlock(GameObject boss, string name, Vector3 local, Vector3 size, float blood = 100)
	{
		GameObject go = name == null ? boss : Child(boss, name, local).gameObject;
		With<BoxCollision>(go, x => {
			x.maxBlood = blood;
			x.smoking = Emitter(go, "Smoke");
		});
		go.layer = EnemyLayer;
		Box(go, new Vector3(size.x, size.y, size.z < BulletStep ? BulletStep : size.z));
		return go.transform;
	}

	/// <summary>
	/// The boss's drops from the Manager's AwardMaster: gold coins, silver coins, then the skill
	/// where one is named.
	/// </summary>
	static Transform[] BossAwards(int gold, int silver, System.Func<AwardMaster, GameObject> skill = null)
	{
		AwardMaster a = Manager.GetComponent<AwardMaster>();
		Transform[] list = new Transform[gold + silver + (skill == null ? 0 : 1)];
		for (int i = 0; i < list.Length; i++)
			list[i] = (i < gold ? a.GoldCoin : i < gold + silver ? a.SilverCoin : skill(a)).transform;
		return list;
	}

	static Transform[] Emitters(GameObject parent, string prefix, int n)
	{
		Transform[] list = new Transform[n];
		for (int i = 0; i < n; i++)
			list[i] = Emitter(parent, prefix + i).transform;
		return list;
	}

	/// <summary>
	/// Ground that scrolls back under the fight once the rig's "Trigger" reaches it
	/// (CyclicTerrainMove), that wide; at that speed from the start where one is given.
	/// </summary>
	static GameObject CyclicTerrain(GameObject terrain, float width, float speed = 0)
	{
		CyclicTerrainMove c = terrain.AddComponent<CyclicTerrainMove>();
		if (speed > 0)
			c.speed = c.maxSpeed = speed;
		Box(terrain, new Vector3(width, 2, 10));
		Dress(terrain);
		return terrain;
	}
}
