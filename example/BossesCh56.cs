using UnityEngine;

/// <summary>
/// The bosses of chapters 5 and 6 (levels 11 to 16). Each is built once as a prefab and placed in its
/// level; what a boss names in its level (the scrolling terrain, the ground that opens) is set on the
/// placed instance, as a scene overrides a prefab's field.
/// </summary>
public static partial class Scene
{
	static GameObject l5Boss1, l5Boss2, l5Boss3, l6Boss1, l6Boss2, l6Boss3, heavyBullet;

	// ---- shared parts ----

	/// <summary>
	/// The bosses' shell: a straight ground bullet with no damage table, so it does BulletMove's
	/// boss damage.
	/// </summary>
	static GameObject HeavyBullet()
	{
		if (heavyBullet != null)
			return heavyBullet;
		EnemyPrefabs();
		heavyBullet = BossShell("HeavyBullet", BulletMove.MoveWay.way1, 20);
		return heavyBullet;
	}

	/// <summary>
	/// A hit block of a boss that flashes when hit, that deep; with a gun of its own when armed.
	/// </summary>
	static GameObject WeakPoint(GameObject boss, string name, Vector3 local, float blood, bool armed, float depth = BulletStep)
	{
		GameObject go = HitBlock(boss, name, local, new Vector3(4, 4, 4), blood).gameObject;
		if (armed)
			BossGun(go, HeavyBullet(), 3, BossFirePoint(go, "FirePoint", new Vector3(0, 0, -2)));
		return HitBox(go, null, new Vector3(4, 4, depth), go.transform);
	}

	/// <summary>
	/// A component whose fields are all set here, but for those that name an object of the level:
	/// the placed instance gets those.
	/// </summary>
	static T Unfilled<T>(GameObject go, System.Action<T> set) where T : Component
	{
		T c = go.AddComponent<T>();
		set(c);
		return c;
	}

	// ---- level 11: L5Boss1, a flying boss whose attacks change with its health ----

	/// <summary>
	/// L5Boss1: a single hit box; seven attacks on it in the order its phases use them (0-2, then
	/// 3-5, then 5 and 6).
	/// </summary>
	public static GameObject L5Boss1Prefab()
	{
		if (l5Boss1 != null)
			return l5Boss1;
		EnemyPrefabs();
		GameObject boss = Engine.Prefab("L5Boss1");
		Transform body = Path(boss, "Body").transform, wings = Path(boss, "Wings").transform;
		Vector3[] guns = { new Vector3(-6, 0, -4), new Vector3(0, 0, -6), new Vector3(6, 0, -4), new Vector3(-3, 0, -6),
			new Vector3(3, 0, -6), new Vector3(0, 0, -2), new Vector3(0, 0, -7) };
		for (int i = 0; i < guns.Length; i++)
			BossGun(boss, HeavyBullet(), 3, BossFirePoint(boss, "FirePoint" + i, guns[i]));
		With<L5Boss1>(boss, x => {
			x.brokenBody = new Transform[] { body, wings };
			x.explodeParticles = enemyExplode;
			x.explodeSoundEffect = enemyExplodeSound;
			x.smokingParticles = Emitters(boss, "Smoke", 2);
			x.awardPrefab = BossAwards(2, 1, a => a.SkillHealing);
		});
		HitBox(boss, null, new Vector3(16, 6, 12), body);
		return l5Boss1 = boss;
	}

	/// <summary>
	/// On the ground ahead, where the rig's view meets it at once; it flies down into view and
	/// fights about 9 s into the run.
	/// </summary>
	static partial void Boss11(GameObject control)
	{
		PlaceBossAt(L5Boss1Prefab(), GroundAhead(80));
	}

	// ---- level 12: level05_Boss02, a long ship whose four gun groups open in turn ----

	/// <summary>
	/// level05_Boss02: a long ship; its "Cube" marker leads the hull. The rig comes down on it and it
	/// backs the next group under the camera each time one is beaten: two turrets
	/// (level05Boss02_war1), then three towers (level05Boss02_war2 with an Attack), the last its main
	/// tower.
	/// </summary>
	public static GameObject Level05Boss02Prefab()
	{
		if (l5Boss2 != null)
			return l5Boss2;
		EnemyPrefabs();
		GameObject boss = Engine.Prefab("level05_Boss02");
		boss.AddComponent<Animation>();
		Path(boss, "Hull");
		Transform cube = Child(boss, "Cube", new Vector3(0, 0, 60));
		GameObject war1Body = Child(boss, "War1Body", Vector3.zero).gameObject;
		Transform[] war1 = new Transform[2];
		for (int i = 0; i < war1.Length; i++)
		{
			GameObject gun = Child(war1Body, "War1Gun" + i, new Vector3(i * 12 - 6, 0, 0)).gameObject;
			Transform tower = Path(gun, "Tower").transform;
			level05Boss02_war1 w = With<level05Boss02_war1>(gun, x => {
				x.tower = tower;
				x.firePoint = new Transform[] { Child(tower.gameObject, "FirePoint0", new Vector3(0, 0, 2)),
					BossFirePoint(tower.gameObject, "FirePoint1", new Vector3(0, 0, -2)) };
				x.bullet = HeavyBullet();
				x.bulletTime = 0.4f;
				x.explode = enemyExplode;
				x.explodeSound = enemyExplodeSound;
			});
			HitBox(gun, null, new Vector3(4, 4, BulletStep), tower);
			war1[i] = gun.transform;
		}
		float[] groups = { 39.4f, 89f, 138.5f };
		Transform[] bodies = new Transform[groups.Length];
		Transform[] towers = new Transform[groups.Length];
		string[] names = { "War2Gun", "War3Gun", "War4Tower" };
		for (int i = 0; i < groups.Length; i++)
		{
			bodies[i] = Child(boss, "War" + (i + 2) + "Body", new Vector3(0, 0, groups[i]));
			GameObject gun = Child(bodies[i].gameObject, names[i], Vector3.zero).gameObject;
			Transform tower = Path(gun, "Tower").transform;
			int n = i;
			With<level05Boss02_war2>(gun, x => {
				x.tower = tower;
				x.explode = enemyExplode;
				x.explodeSound = enemyExplodeSound;
				x.blood = n == 2 ? 100 : 40;
			});
			BossGun(gun, HeavyBullet(), 3, BossFirePoint(gun, "FirePoint0", new Vector3(-1.5f, 0, -2)), BossFirePoint(gun, "FirePoint1", new Vector3(1.5f, 0, -2)));
			HitBox(gun, null, new Vector3(5, 5, BulletStep), tower);
			towers[i] = gun.transform;
		}
		Unfilled<level05_Boss02>(boss, x => {
			x.cube = cube;
			x.war1 = war1;
			x.war1Body = war1Body.transform;
			x.war2 = new Transform[] { towers[0] };
			x.war2Body = bodies[0];
			x.war3 = new Transform[] { towers[1] };
			x.war3Body = bodies[1];
			x.war4 = new Transform[] { towers[2] };
			x.war4Body = bodies[2];
			x.awardPrefab = System.Array.ConvertAll(BossAwards(2, 1, a => a.SkillShield), t => t.gameObject);
		});
		Dress(boss);
		return l5Boss2 = boss;
	}

	/// <summary>
	/// Below the player's height (the rig comes down to 20), ahead; the level's ground scrolls from
	/// the start, and the ship with it, until its marker shows.
	/// </summary>
	static partial void Boss12(GameObject control)
	{
		GameObject boss = PlaceBossAt(Level05Boss02Prefab(), GroundAhead(54) + new Vector3(0, -40, 0));
		boss.GetComponent<level05_Boss02>().levelT = CyclicTerrain(At(Obj("CyclicTerrain", null), GroundAhead(75)), 200, 8);
	}

	// ---- level 13: L5Boss3, rises from under the ground when the terrain starts scrolling ----

	/// <summary>
	/// L5Boss3: off until the rig's "Trigger" reaches it; ten armed hit blocks in three rows (a
	/// bullet's step apart, so that none covers another) opened 3, 5 and 2 at a time; eruptions and
	/// smoke.
	/// </summary>
	public static GameObject L5Boss3Prefab()
	{
		if (l5Boss3 != null)
			return l5Boss3;
		EnemyPrefabs();
		GameObject boss = Engine.Prefab("L5Boss3");
		boss.AddComponent<Animation>();
		Transform body = Path(boss, "Body").transform;
		Transform[] cubes = new Transform[10];
		// It fights 140 under the camera, where a bullet's step sweeps 1.4 times what it does at the
		// ground's depth: its blocks are that much deeper, and its rows, that far apart, lie behind
		// its root so that the last is in view.
		const float step = BulletStep * 1.4f;
		for (int i = 0; i < cubes.Length; i++)
		{
			Vector3 at = i < 3 ? new Vector3(i * 8 - 8, 0, -2 * step) : i < 8 ? new Vector3((i - 3) * 5 - 10, 0, -step) : new Vector3(i * 8 - 68, 0, 0);
			cubes[i] = WeakPoint(boss, "Cube" + i, at, 60, true, step).transform;
		}
		L5Boss3 b = Unfilled<L5Boss3>(boss, x => {
			x.cubeCollision = cubes;
			x.brokenBody = new Transform[] { body };
			x.brokenTex = Engine.Asset<Texture>("brokenTex");
			x.ParticleEruption = Emitters(boss, "Eruption", 3);
			x.SmokingParticles = Emitters(boss, "Smoke", 2);
			x.awardPrefab = BossAwards(2, 1, a => a.SkillFission);
		});
		b.enabled = false;
		Box(boss, new Vector3(30, 20, 10));
		Dress(boss);
		return l5Boss3 = boss;
	}

	/// <summary>
	/// Under the ground, where the trigger reaches it in the first seconds; the terrain starts 15 s
	/// later, when the boss is well inside the view, and it rises and climbs to the top of the screen.
	/// </summary>
	static partial void Boss13(GameObject control)
	{
		GameObject boss = PlaceBossAt(L5Boss3Prefab(), GroundAhead(90) + new Vector3(0, -130, 0));
		boss.GetComponent<L5Boss3>().CyclicTerrain = CyclicTerrain(At(Obj("CyclicTerrain", null), GroundAhead(135)), 200, 8).transform;
	}

	// ---- level 14: L6Boss1, comes down the screen and opens its hit blocks in three phases ----

	/// <summary>
	/// L6Boss1: off until the rig's "Trigger" reaches it; seven attacks on it (0-2 with blocks 1 and
	/// 2, 3-5 with blocks 3 and 4, 6 with block 0) and five hit blocks.
	/// </summary>
	public static GameObject L6Boss1Prefab()
	{
		if (l6Boss1 != null)
			return l6Boss1;
		EnemyPrefabs();
		GameObject boss = Engine.Prefab("L6Boss1");
		Transform body = Path(boss, "Body").transform, turret = Path(boss, "Turret").transform;
		Vector3[] blocks = { new Vector3(0, 0, 0), new Vector3(-8, 0, -2), new Vector3(8, 0, -2), new Vector3(-4, 0, -6), new Vector3(4, 0, -6) };
		Transform[] cubes = new Transform[blocks.Length];
		for (int i = 0; i < blocks.Length; i++)
			cubes[i] = WeakPoint(boss, "Cube" + i, blocks[i], 80, false).transform;
		Vector3[] guns = { new Vector3(-8, 0, -4), new Vector3(8, 0, -4), new Vector3(0, 0, -8), new Vector3(-4, 0, -8),
			new Vector3(4, 0, -8), new Vector3(0, 0, -8), new Vector3(0, 0, -3) };
		for (int i = 0; i < guns.Length; i++)
			BossGun(boss, HeavyBullet(), 3, BossFirePoint(boss, "FirePoint" + i, guns[i]));
		L6Boss1 b = With<L6Boss1>(boss, x => {
			x.cubeCollision = cubes;
			x.brokenBody = new Transform[] { body, turret };
			x.ParticleEruption = Emitter(boss, "Eruption").transform;
			x.awardPrefab = BossAwards(2, 1, a => a.SkillMissile);
		});
		b.enabled = false;
		Box(boss, new Vector3(24, 10, 10));
		Dress(boss);
		return l6Boss1 = boss;
	}

	/// <summary>
	/// On the ground just beyond the trigger; it comes down the screen at once and fights about
	/// 9 s into the run.
	/// </summary>
	static partial void Boss14(GameObject control)
	{
		PlaceBossAt(L6Boss1Prefab(), GroundAhead(85));
	}

	// ---- level 15: level06_02Boss, rises out of the opening ground and fights in two groups ----

	/// <summary>
	/// level06_02Boss: its model stands forward-up (a Z-up model, turned -90 about x), so what it
	/// slides backward while rising goes into the height that its rise sets. Two groups of two armed
	/// hit blocks, along its x axis.
	/// </summary>
	public static GameObject Level06_02BossPrefab()
	{
		if (l6Boss2 != null)
			return l6Boss2;
		EnemyPrefabs();
		GameObject boss = Engine.Prefab("level06_02Boss");
		boss.transform.rotation = Quaternion.Euler(270, 0, 0);
		Path(boss, "Body");
		Transform[] war1 = new Transform[2], war2 = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			war1[i] = WeakPoint(boss, "War1Cube" + i, new Vector3(i * 14 - 7, 0, 0), 60, true).transform;
			war2[i] = WeakPoint(boss, "War2Cube" + i, new Vector3(i * 6 - 3, 0, 0), 80, true).transform;
		}
		Unfilled<level06_02Boss>(boss, x => {
			x.war1 = war1;
			x.war2 = war2;
			x.awardPrefab = System.Array.ConvertAll(BossAwards(2, 1, a => a.SkillShield), t => t.gameObject);
		});
		Dress(boss);
		return l6Boss2 = boss;
	}

	/// <summary>
	/// Under the ground ahead, with the ground that opens over it; the rig stops over it about 14 s
	/// into the run and it fights 14 s later.
	/// </summary>
	static partial void Boss15(GameObject control)
	{
		GameObject boss = PlaceBossAt(Level06_02BossPrefab(), GroundAhead(42) + new Vector3(0, -110, 0));
		GameObject ground = At(Obj("Dixing", null), GroundAhead(42));
		ground.AddComponent<Animation>();
		Dress(ground);
		boss.GetComponent<level06_02Boss>().dixing = ground;
	}

	// ---- level 16: L6Boss3, the last boss: the rig stops before it ----

	/// <summary>
	/// L6Boss3: off until the rig's "Trigger" reaches it (its root leads its body by 60). Twelve
	/// parts in three rows (a bullet's step apart, so that none covers another): 0-8 armed hit
	/// blocks (8 off the Enemy layer until it is the last of its phase), 9 a hit block, 10 an armed
	/// hit block and 11 a gun taking turns with it; two tanks, two lightnings and three pieces of
	/// armour that fall off.
	/// </summary>
	public static GameObject L6Boss3Prefab()
	{
		if (l6Boss3 != null)
			return l6Boss3;
		EnemyPrefabs();
		GameObject boss = Engine.Prefab("L6Boss3");
		boss.AddComponent<Animation>();
		GameObject core = Child(boss, "Core", new Vector3(0, 0, -60)).gameObject;
		Transform[] cubes = new Transform[12];
		for (int i = 0; i < cubes.Length; i++)
		{
			Vector3 at = new Vector3((i % 4) * 8 - 12, 0, -60 - (i / 4) * BulletStep);
			if (i == 11)
			{
				GameObject gun = Child(boss, "Cube11", at).gameObject;
				BossGun(gun, HeavyBullet(), 3, BossFirePoint(gun, "FirePoint", new Vector3(0, 0, -2)));
				cubes[i] = gun.transform;
			}
			else
				cubes[i] = WeakPoint(boss, "Cube" + i, at, 60, i != 9).transform;
		}
		cubes[8].gameObject.layer = 0;
		GameObject[] armour = { Child(boss, "Armour0", new Vector3(0, 0, -55)).gameObject,
			Child(boss, "Armour1", new Vector3(-10, 0, -58)).gameObject, Child(boss, "Armour2", new Vector3(10, 0, -58)).gameObject };
		GameObject[] lightnings = new GameObject[2];
		for (int i = 0; i < lightnings.Length; i++)
		{
			lightnings[i] = Child(boss, "Lightning" + i, new Vector3(i * 16 - 8, 0, -62)).gameObject;
			lineLinghting l = With<lineLinghting>(lightnings[i], x => { });
			l.enabled = false;
		}
		GameObject tanks = Child(boss, "Tanks", new Vector3(0, 0, -50)).gameObject;
		for (int i = 0; i < 2; i++)
		{
			GameObject t = (GameObject)Object.Instantiate(tank);
			t.name = "BossTank" + i;
			t.transform.parent = tanks.transform;
			t.transform.localPosition = new Vector3(i * 30 - 15, 0, 0);
			t.transform.localRotation = Quaternion.Euler(0, 180, 0);
			NpcTank n = t.GetComponent<NpcTank>();
			n.path = new Transform[] { Child(boss, "TankPath" + i, new Vector3(i * 16 - 8, 0, -75)) };
			n._isAttack = true;
			n._shootWaitTime = 1;
			t.SetActiveRecursively(false);
		}
		With<L6Boss3>(boss, x => {
			x.tankObj = tanks.transform;
			x.cubeCollision = cubes;
			x.destroyBody = armour;
			x.explodeParticles = enemyExplode;
			x.explodeSoundEffect = enemyExplodeSound;
			x.bossPos = core.transform;
			x.awardPrefab = BossAwards(3, 0, a => a.SkillShield);
			x.cube = lightnings;
		}).enabled = false;
		Box(boss, new Vector3(40, 10, 10));
		Dress(boss);
		return l6Boss3 = boss;
	}

	/// <summary>
	/// Ahead on the ground: the trigger reaches it about 14 s into the run and the rig stops with its
	/// body in the upper half of the view.
	/// </summary>
	static partial void Boss16(GameObject control)
	{
		PlaceBossAt(L6Boss3Prefab(), GroundAhead(127));
	}
}
