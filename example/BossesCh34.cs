using UnityEngine;

/// <summary>
/// The bosses of chapters 3 and 4 (levels 5 to 10): each is built once as a prefab and an instance
/// of it stands in its level. The endless level reuses L3Boss2, L4Boss1 and level04_boss_02: their
/// prefabs hold all that their code reaches (their terrain included) and stand on the ground
/// (y 0), where InfinitLevelNpcCreate puts them.
/// </summary>
public static partial class Scene
{
	static GameObject l3Boss01, l3Boss2, level03_3Boss, l4Boss1, level04Boss02, l4Boss3;

	// Level03_01: the boss waits behind the rig for the terrain ahead, then comes up the screen.
	static partial void Boss5(GameObject control)
	{
		GameObject boss = PlaceBossAt(L3Boss01Prefab(), GroundAhead(-60) + new Vector3(0, 6, 0));
		boss.GetComponent<L3Boss01>().CyclicTerrain = CyclicTerrain(At(Obj("CyclicTerrain", null), TriggerReaches(2)), 100).transform;
	}

	// Level03_02: the helicopter just beyond the top of the screen, with its terrain; the ground
	// takes its falling pods.
	static partial void Boss6(GameObject control)
	{
		PlaceBossAt(L3Boss2Prefab(), TriggerReaches(1));
		Ground();
	}

	// Level03_03: the rig starts near the end of the level (example/Levels.cs), since the boss takes
	// its stand at z 920; it waits well behind the rig, flies past it and then takes that stand.
	static partial void Boss7(GameObject control)
	{
		GameObject boss = PlaceBossAt(Level03_3BossPrefab(), GroundAhead(-75) + new Vector3(0, 65, 0));
		boss.GetComponent<Level03_3Boss>().CyclicTerrain = CyclicTerrain(At(Obj("CyclicTerrain", null), TriggerReaches(3)), 100).transform;
	}

	// Level04_01: the bomber stands on the ground at the bottom of the screen and takes off when
	// the rig has passed it.
	static partial void Boss8(GameObject control)
	{
		PlaceBossAt(L4Boss1Prefab(), GroundAhead(-28));
	}

	// Level04_02: the ship lies in the sea ahead and rises once it is low enough on the screen.
	static partial void Boss9(GameObject control)
	{
		PlaceBossAt(Level04Boss02Prefab(), GroundAhead(28));
	}

	// Level04_03: the carrier wakes when the trigger reaches it. It lies 25 below the ground of the
	// other levels: it brings the rig down to 65 (the player to 35), and its deck planes climb about
	// 60 before they turn to fire.
	static partial void Boss10(GameObject control)
	{
		PlaceBossAt(L4Boss3Prefab(), TriggerReaches(1) + new Vector3(0, -25, 0));
	}

	/// <summary>
	/// A ground boat with four attacks, one per quarter of its health, a cannon that turns at the
	/// last quarter, smoke while it moves.
	/// </summary>
	public static GameObject L3Boss01Prefab()
	{
		if (l3Boss01 != null)
			return l3Boss01;
		Chapter34.Prefabs();
		GameObject boss = l3Boss01 = Engine.Prefab("L3Boss01");
		GameObject hull = Path(boss, "Hull"), deck = Path(boss, "Deck"), cannon = Path(boss, "Cannon");
		cannon.AddComponent<Animation>();
		BossGun(boss, Chapter34.Bullet, 3, BossFirePoints(hull, new Vector3(-5, 0, 8), new Vector3(5, 0, 8)));
		BossGun(boss, Chapter34.Bullet, 5, BossFirePoints(deck, new Vector3(-3, 1, 0), new Vector3(3, 1, 0)));
		BossGun(boss, Chapter34.Bullet, 3, BossFirePoints(cannon, new Vector3(0, 2, 6)));
		BossGun(boss, Chapter34.Bullet, 6, BossFirePoints(cannon, new Vector3(-2, 2, 6), new Vector3(0, 2, 7), new Vector3(2, 2, 6)));
		L3Boss01 b = boss.AddComponent<L3Boss01>();
		b.maxBlood = 2000;
		b.brokenMaterial = Engine.Asset<Material>("L3Boss01Broken");
		b.brokenBody = new Transform[] { hull.transform, deck.transform };
		b.explodeParticles = enemyExplode;
		b.explodeSoundEffect = enemyExplodeSound;
		b.awardPrefab = BossAwards(2, 2);
		b.SmokingParticles = Emitters(boss, "Smoke", 2);
		HitBox(boss, null, new Vector3(12, 2, 24), hull.transform);
		return boss;
	}

	/// <summary>
	/// A helicopter with two armed pods (the body opens to fire once both have fallen), two rotors
	/// and its own cyclic terrain.
	/// </summary>
	public static GameObject L3Boss2Prefab()
	{
		if (l3Boss2 != null)
			return l3Boss2;
		Chapter34.Prefabs();
		GameObject boss = l3Boss2 = Engine.Prefab("L3Boss2");
		Transform body = Child(boss, "Body", new Vector3(0, 30, 0));
		BossGun(boss, Chapter34.Bullet, 3, BossFirePoints(body.gameObject, new Vector3(-1, 0, 6), new Vector3(1, 0, 6)));
		BossGun(boss, Chapter34.Bullet, 4, BossFirePoints(body.gameObject, new Vector3(0, -1, 3)));
		HitBlock(boss, null, Vector3.zero, new Vector3(12, 2, 16));
		Transform[] pods = { HitBlock(boss, "LeftPod", new Vector3(-8, 30, -2), new Vector3(4, 3, 6), 300),
			HitBlock(boss, "RightPod", new Vector3(8, 30, -2), new Vector3(4, 3, 6), 300) };
		foreach (Transform pod in pods)
			BossGun(pod.gameObject, Chapter34.Bullet, 3, BossFirePoints(pod.gameObject, new Vector3(0, 0, 4)));
		GameObject terrain = CyclicTerrain(Path(boss, "CyclicTerrain"), 100);
		L3Boss2 b = boss.AddComponent<L3Boss2>();
		b.blood = new int[] { 1500, 400, 400 };
		b.brokenMaterial = Engine.Asset<Material>("L3Boss2Broken");
		b.awardPrefab = BossAwards(2, 1);
		b.CyclicTerrain = terrain.transform;
		b.brokenBody = new Transform[] { body, pods[0], pods[1] };
		b.cubeCollision = pods;
		b.helicopter = new Transform[] { Child(boss, "Rotor0", new Vector3(0, 33, 2)), Child(boss, "Rotor1", new Vector3(0, 32, -9)) };
		Dress(boss);
		return boss;
	}

	/// <summary>
	/// A plane with guns, a missile launcher and two charge lights; Boss3Bullet missiles that touch
	/// the player hurt it as an enemy does.
	/// </summary>
	public static GameObject Level03_3BossPrefab()
	{
		if (level03_3Boss != null)
			return level03_3Boss;
		Chapter34.Prefabs();
		GameObject boss = level03_3Boss = Engine.Prefab("Level03_3Boss");
		GameObject body = Path(boss, "Body"), left = Path(boss, "LeftWing"), right = Path(boss, "RightWing");
		left.transform.localPosition = new Vector3(-8, 0, 0);
		right.transform.localPosition = new Vector3(8, 0, 0);
		BossGun(boss, Chapter34.Bullet, 3, BossFirePoints(body, new Vector3(-1, 0, 6), new Vector3(1, 0, 6)));
		BossGun(boss, Chapter34.Missile, 2, BossFirePoints(body, new Vector3(-6, 0, 1), new Vector3(6, 0, 1)));
		Level03_3Boss b = boss.AddComponent<Level03_3Boss>();
		b.blood = 3000;
		b.exploed = enemyExplode;
		b.Texdamage = Engine.Asset<Texture>("Level03_3BossDamage");
		b.planebody = new GameObject[] { body, left, right };
		b.ParticleBullet = new Transform[] { Emitter(left, "Charge").transform, Emitter(right, "Charge").transform };
		b.awardPrefab = BossAwards(3, 2);
		HitBox(boss, null, new Vector3(20, 2, 12), body.transform);
		return boss;
	}

	/// <summary>
	/// A bomber of ten armoured parts that open phase by phase (0 nose, 1 and 6 guns, 2 and 5
	/// wings, 8 and 9 engines, 7 tail, 3 and 4 tail guns), then its hull.
	/// </summary>
	public static GameObject L4Boss1Prefab()
	{
		if (l4Boss1 != null)
			return l4Boss1;
		Chapter34.Prefabs();
		GameObject boss = l4Boss1 = Engine.Prefab("L4Boss1");
		Transform hull = Child(boss, "Fuselage", new Vector3(0, 25, 0));
		Vector3[] at = { new Vector3(0, 25, 10), new Vector3(-6, 25, 4), new Vector3(-11, 25, 0), new Vector3(-4, 25, -9),
			new Vector3(4, 25, -9), new Vector3(11, 25, 0), new Vector3(6, 25, 4), new Vector3(0, 25, -12),
			new Vector3(-15, 25, -2), new Vector3(15, 25, -2) };
		Transform[] parts = new Transform[at.Length];
		for (int i = 0; i < at.Length; i++)
			parts[i] = HitBlock(boss, "Part" + i, at[i], new Vector3(4, 2, 4), 300);
		for (int i = 0; i < 7; i++)
			BossGun(boss, Chapter34.Bullet, 3, BossFirePoints(parts[i].gameObject, new Vector3(0, 0, 2)));
		BossGun(boss, Chapter34.Bullet, 5, BossFirePoints(hull.gameObject, new Vector3(-2, 0, 12), new Vector3(2, 0, 12)));
		L4Boss1 b = boss.AddComponent<L4Boss1>();
		b.cubeCollision = parts;
		b.explodeParticles = enemyExplode;
		b.explodeSoundEffect = enemyExplodeSound;
		b.SmokingParticles = new Transform[] { Emitter(boss, "Smoke8").transform, Emitter(boss, "Smoke9").transform, Emitter(boss, "Smoke7").transform };
		b.awardPrefab = BossAwards(3, 2);
		b.brokenBody = new Transform[] { hull };
		b.brokenTex = Engine.Asset<Texture>("L4Boss1Broken");
		HitBox(boss, null, new Vector3(30, 2, 24), hull);
		return boss;
	}

	/// <summary>
	/// A long ship that rises from the sea and backs down the screen between its three groups of
	/// guns: three turrets astern, two batteries amidships, two launchers at the bow, and a main gun.
	/// </summary>
	public static GameObject Level04Boss02Prefab()
	{
		if (level04Boss02 != null)
			return level04Boss02;
		Chapter34.Prefabs();
		GameObject boss = level04Boss02 = Engine.Prefab("level04_boss_02");
		boss.AddComponent<Animation>();
		Path(boss, "Hull");
		Transform[] war1 = { HitBlock(boss, "Turret0", new Vector3(-6, 2, 0), new Vector3(4, 3, 4), 300),
			HitBlock(boss, "Turret1", new Vector3(0, 2, 3), new Vector3(4, 3, 4), 300),
			HitBlock(boss, "Turret2", new Vector3(6, 2, 0), new Vector3(4, 3, 4), 300) };
		Transform[] war2 = { HitBlock(boss, "Battery0", new Vector3(-6, 2, 30), new Vector3(4, 3, 6), 300),
			HitBlock(boss, "Battery1", new Vector3(6, 2, 30), new Vector3(4, 3, 6), 300) };
		Transform[] war3 = { HitBlock(boss, "Launcher0", new Vector3(-5, 2, 100), new Vector3(4, 3, 6), 300),
			HitBlock(boss, "Launcher1", new Vector3(5, 2, 100), new Vector3(4, 3, 6), 300) };
		foreach (Transform t in war1)
			BossGun(boss, Chapter34.Bullet, 3, BossFirePoints(t.gameObject, new Vector3(0, 0, 2)));
		foreach (Transform t in war2)
		{
			BossGun(boss, Chapter34.Bullet, 3, BossFirePoints(t.gameObject, new Vector3(-1, 0, 3)));
			BossGun(boss, Chapter34.Bullet, 4, BossFirePoints(t.gameObject, new Vector3(1, 0, 3)));
		}
		foreach (Transform t in war3)
			BossGun(boss, Chapter34.Bullet, 6, BossFirePoints(t.gameObject, new Vector3(0, 0, 3)));
		BossGun(boss, Chapter34.Bullet, 5, BossFirePoints(Path(boss, "MainGun"), new Vector3(0, 3, 45)));
		With<level04_boss_02>(boss, x => {
			x.war1G = war1;
			x.war2G = war2;
			x.war3G = war3;
			x.awardPrefab = BossAwards(3, 2);
			x.point = Child(boss, "AwardPoint", new Vector3(0, 2, 30));
		});
		Dress(boss);
		return boss;
	}

	/// <summary>
	/// A carrier that wakes at the trigger: 27 turrets in five groups along the sides of its deck,
	/// from the stern forward, and four planes on the flight deck that take off in the third phase.
	/// </summary>
	public static GameObject L4Boss3Prefab()
	{
		if (l4Boss3 != null)
			return l4Boss3;
		Chapter34.Prefabs();
		GameObject boss = l4Boss3 = Engine.Prefab("L4Boss3");
		Path(boss, "Deck");
		Box(boss, new Vector3(30, 10, 10));
		// Groups 0-1, 2-11, 13-16, 17-20, 21-26 along both sides of the flight deck, each further up
		// than the one before (it backs down the screen between them), rows that share columns a
		// bullet's step apart so that none covers another; 12 is a spare that no phase arms.
		float[] row = { 30, 30, 56, 56, 56, 56, 56, 66, 66, 66, 66, 66, 80, 98, 98, 98, 98, 114, 114, 114, 114, 124, 124, 124, 134, 134, 134 };
		float[] col = { -10, 10, -16, -13, -10, 10, 13, -13, -10, 10, 13, 16, 0, -14, -10, 10, 14, -15, -11, 11, 15, -14, -10, 10, -10, 10, 14 };
		Transform[] turrets = new Transform[row.Length];
		for (int i = 0; i < turrets.Length; i++)
		{
			turrets[i] = HitBlock(boss, "Turret" + i, new Vector3(col[i], 4, row[i]), new Vector3(3, 2, 3), 300);
			BossGun(boss, Chapter34.Bullet, 2, BossFirePoints(turrets[i].gameObject, new Vector3(0, 0, 2)));
		}
		Transform[] planes = new Transform[4];
		for (int i = 0; i < planes.Length; i++)
			planes[i] = Chapter34.DeckPlane(boss, i);
		// Its control (the rig) is left empty: the carrier looks the rig up when it starts.
		L4Boss3 b = boss.AddComponent<L4Boss3>();
		b.plane = planes;
		b.cubeCollision = turrets;
		b.awardPrefab = BossAwards(3, 3);
		b.explodeParticles = enemyExplode;
		b.explodeSoundEffect = enemyExplodeSound;
		b.enabled = false;
		Dress(boss);
		return boss;
	}

	/// <summary>
	/// The helpers of the chapter 3 and 4 bosses.
	/// </summary>
	static class Chapter34
	{
		/// <summary>
		/// The bosses' shot (straight down the screen, with the boss damage of BulletMove) and
		/// Level03_3Boss's missile.
		/// </summary>
		public static GameObject Bullet, Missile;

		public static void Prefabs()
		{
			EnemyPrefabs();
			if (Bullet != null)
				return;
			Bullet = BossShell("BossBullet", BulletMove.MoveWay.way1, 20);
			Missile = Engine.Prefab("Boss3Missile");
			With<Boss3Bullet>(Missile, x => x.expEffect = enemyExplode);
			Missile.tag = "Enemy";
			Box(Missile, new Vector3(1, 1, 2));
			Dress(Missile);
		}

		/// <summary>
		/// A plane on the carrier's deck that takes off and breaks away when its script is started.
		/// </summary>
		public static Transform DeckPlane(GameObject carrier, int i)
		{
			GameObject plane = Child(carrier, "DeckPlane" + i, new Vector3(i % 2 == 0 ? -4 : 4, 6, 102 + 6 * (i / 2))).gameObject;
			level04_03plane p = With<level04_03plane>(plane, x => {
				x.Explode = enemyExplode;
				x.explodeSoundEffect = enemyExplodeSound;
				x.Article = Manager.GetComponent<AwardMaster>().SilverCoin;
				x.path = i % 2 == 0 ? CarrierPlanePaht.Left : CarrierPlanePaht.Right;
				x.Bullet = npcBullet;
				x.FirePoint = new Transform[] { Child(plane, "FirePoint0", new Vector3(0, 0, 2)),
					Child(plane, "FirePoint1", new Vector3(-1.5f, 0, 1)), Child(plane, "FirePoint2", new Vector3(1.5f, 0, 1)) };
				x.blood = 30;
			});
			p.enabled = false;
			HitBox(plane, "Enemy", new Vector3(4, 2, 4), p.body.transform);
			return plane.transform;
		}
	}
}
