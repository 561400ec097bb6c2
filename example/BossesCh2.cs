using UnityEngine;

/// <summary>
/// Chapter 2's bosses (levels 2 to 4), each built once as a prefab and placed ahead of the rig as
/// its level's scene holds it.
/// </summary>
public static partial class Scene
{
	static GameObject l2_Boss01, level02_boss, l2Boss03Control;

	// ---- level 2: L2_Boss01, a ground fortress that waits, then keeps pace with the rig ----

	static partial void Boss2(GameObject control)
	{
		float z = control.transform.position.z;
		GameObject boss = PlaceBossAt(L2_Boss01Prefab(), new Vector3(0, 0, z + 89));
		// The points it zigzags through once it moves, far enough apart to last the fight.
		Transform[] pos = new Transform[8];
		for (int i = 0; i < pos.Length; i++)
			pos[i] = Point("L2_Boss01Pos" + i, new Vector3(i % 2 == 0 ? 8 : -8, 0, z + 150 + 40 * i));
		boss.GetComponent<L2_Boss01>().pos = pos;
	}

	/// <summary>
	/// L2_Boss01: off until the rig's trigger reaches it; a turret that follows the player with
	/// two barrels, a missile and a rocket tube, muzzle flashes, and burning wrecks (ChangeTextrue)
	/// that play when it dies.
	/// </summary>
	public static GameObject L2_Boss01Prefab()
	{
		if (l2_Boss01 != null)
			return l2_Boss01;
		EnemyPrefabs();
		GameObject boss = l2_Boss01 = Engine.Prefab("L2_Boss01");
		GameObject body = Path(boss, "Body");
		GameObject turret = Path(boss, "Turret");
		turret.transform.localPosition = new Vector3(0, 4, 0);
		GameObject[] muzzle = { Path(turret, "Muzzle0"), Path(turret, "Muzzle1") };
		foreach (GameObject m in muzzle)
		{
			m.AddComponent<Muzzle>();
			m.active = false;
		}
		GameObject[] broken = new GameObject[2];
		for (int i = 0; i < broken.Length; i++)
		{
			broken[i] = Child(boss, "Fire" + i, new Vector3(i * 6 - 3, 5, -2)).gameObject;
			broken[i].AddComponent<MeshRenderer>();
			Add<ChangeTextrue>(broken[i]).enabled = false;
		}
		L2_Boss01 b = With<L2_Boss01>(boss, x => {
			x.intervalTime = new float[] { 0.3f, 0.3f, 0.3f, 2 };
			x.intervalTime1 = new float[] { 0.2f, 0.2f, 0.2f, 0.2f, 2 };
			x.intervalTime2 = new float[] { 1, 1, 3 };
			x.intervalTime3 = 4;
			x.startTime = 14;
			x.explodeParticles = enemyExplode;
			x.explodeSoundEffect = enemyExplodeSound;
			x.bulletPrefab = BossBullet("L2_Boss01Bullet");
			x.guidedPrefab = BossShell("L2_Boss01Missile", BulletMove.MoveWay.way2);
			x.guidedPrefab1 = BossShell("L2_Boss01Rocket", BulletMove.MoveWay.way1);
			x.rotationpos = turret.transform;
			x.bulletpos = new Transform[] { Child(turret, "BulletPos0", new Vector3(-1, 0, 3)), Child(turret, "BulletPos1", new Vector3(1, 0, 3)),
				Child(turret, "MissilePos", new Vector3(0, 1, -2)), Child(boss, "RocketPos", new Vector3(0, 3, -6)) };
			x.muzzle = muzzle;
			x.BrokenObj = broken;
			x.awardPrefab = BossAwards(2, 0, a => a.SkillShield);
			x.pos = new Transform[0];
		});
		b.enabled = false;
		HitBox(boss, null, new Vector3(12, 6, 16), body.transform);
		return boss;
	}

	// ---- level 3: Level02_boss, a fortress with two gun towers; the rig circles it ----

	static partial void Boss3(GameObject control)
	{
		PlaceBossAt(Level02_bossPrefab(), new Vector3(6, 0, control.transform.position.z + 76));
	}

	/// <summary>
	/// Level02_boss: wakes when its cube is on screen; two towers, a ring of fire bullets, the
	/// material sheets that burn when it dies and the screen-wide blast plane.
	/// </summary>
	public static GameObject Level02_bossPrefab()
	{
		if (level02_boss != null)
			return level02_boss;
		EnemyPrefabs();
		GameObject explode = Prefab("Level02_bossExplode", typeof(ParticleEmitter), typeof(ParticleAnimator), typeof(AudioSource), typeof(SoundEffect));
		GameObject smoke = Prefab("Level02_bossSmoke", typeof(ParticleEmitter));
		GameObject bullet = Engine.Prefab("Level02_bossBullet");
		With<level02BossBullet>(bullet, x => x.plan = Path(bullet, "Plan").transform);
		Box(bullet, new Vector3(2, 2, 2));
		Dress(bullet);

		GameObject boss = level02_boss = Engine.Prefab("Level02_boss");
		GameObject body = Path(boss, "Body");
		GameObject[] tower = new GameObject[2];
		for (int i = 0; i < tower.Length; i++)
		{
			GameObject t = tower[i] = Child(boss, "Tower" + i, new Vector3(i * 20 - 10, 2, -6)).gameObject;
			t.transform.localRotation = Quaternion.Euler(0, 180, 0);
			Tower x = With<Tower>(t, w => {
				w.bullet = groundBullet;
				w.explode = enemyExplode;
				w.explodeSoundEffect = enemyExplodeSound;
				w.firePoint = Child(t, "FirePoint", new Vector3(0, 3, 2));
			});
			HitBox(t, null, new Vector3(4, 6, 4), x.firePoint);
			x.flash.renderer.enabled = false;
		}
		boss.AddComponent<Animation>();
		Level02_boss b = With<Level02_boss>(boss, x => {
			// Its far end: it wakes once the whole fortress is in view.
			x.cube = Child(boss, "Cube", new Vector3(0, 0, 30));
			x.tower = tower;
			x.explode = explode;
			x.explodePoint = new Transform[] { Child(boss, "ExplodePoint0", new Vector3(-4, 4, 4)), Child(boss, "ExplodePoint1", new Vector3(4, 4, -4)) };
			x.bullet = bullet;
			x.firePoint = Child(boss, "FirePoint", new Vector3(0, 4, 0));
			x.plan = Path(boss, "Blast");
			x.article = System.Array.ConvertAll(BossAwards(2, 1, a => a.SkillFission), t => t.gameObject);
			x.smokePoint = new Transform[] { Child(boss, "SmokePoint0", new Vector3(-3, 4, 0)), Child(boss, "SmokePoint1", new Vector3(3, 4, 0)) };
			x.smoke = smoke;
			x.myRenderer = new Renderer[] { body.GetComponent<Renderer>() };
		});
		HitBox(boss, null, new Vector3(16, 8, 16), body.transform);
		b.plan.renderer.enabled = false;
		return boss;
	}

	// ---- level 4: L2Boss03Control, a warship that lies still, then sails with the rig ----

	static partial void Boss4(GameObject control)
	{
		PlaceBossAt(L2Boss03ControlPrefab(), new Vector3(0, 0, control.transform.position.z + 85));
	}

	/// <summary>
	/// L2Boss03Control with L2Boss03Move and L2Boss03Shoot: off until the rig's trigger reaches
	/// it; six gun blocks (BoxCollision) that become targets in two phases, the last one (the
	/// bridge) once the two rear guns are down; a rocking hull, two floating pontoons
	/// (L2Boss3Floater), its wake, the way it sails to its fighting place, and the parts that break.
	/// Also the endless level's boss: it needs nothing from the level but the rig and the player.
	/// </summary>
	public static GameObject L2Boss03ControlPrefab()
	{
		if (l2Boss03Control != null)
			return l2Boss03Control;
		EnemyPrefabs();
		GameObject boss = l2Boss03Control = Engine.Prefab("L2Boss03");
		// The root is the bow, where the rig's trigger meets it; the hull lies behind.
		GameObject boat = Child(boss, "Boat", new Vector3(0, 0, -20)).gameObject;
		boat.AddComponent<Animation>();
		GameObject[] broken = new GameObject[10];
		for (int i = 0; i < broken.Length; i++)
			broken[i] = Child(boat, "Broken" + i, new Vector3(0, 1, 14 - 3 * i)).gameObject;

		// The blocks: 0 the bow gun, 1 and 2 the side guns, 3 and 4 the rear guns, 5 the bridge.
		Vector3[] at = { new Vector3(0, 3, 10), new Vector3(-5, 3, 2), new Vector3(5, 3, 2), new Vector3(-4, 3, -8), new Vector3(4, 3, -8), new Vector3(0, 5, -3) };
		Transform[] cube = new Transform[6];
		for (int i = 0; i < cube.Length; i++)
		{
			cube[i] = HitBlock(boat, "CollisionCube" + i, at[i], new Vector3(4, 3, 4));
			cube[i].GetComponent<BoxCollision>().enabled = false;
		}
		// Fire points: the bow gun's two barrels are 0 and 11, 1 to 4 one per gun, 5 to 10 the
		// bridge's fan; all point back down the screen.
		Transform[] bulletPos = new Transform[12];
		bulletPos[0] = Child(cube[0].gameObject, "BulletPos0", new Vector3(-1, 0, -2));
		bulletPos[11] = Child(cube[0].gameObject, "BulletPos11", new Vector3(1, 0, -2));
		for (int i = 1; i <= 4; i++)
			bulletPos[i] = Child(cube[i].gameObject, "BulletPos" + i, new Vector3(0, 0, -2));
		for (int i = 5; i <= 10; i++)
			bulletPos[i] = Child(cube[5].gameObject, "BulletPos" + i, new Vector3(i - 7.5f, 0, -2));
		for (int i = 0; i < bulletPos.Length; i++)
			bulletPos[i].localRotation = Quaternion.Euler(0, 180 + (i >= 5 && i <= 10 ? (i - 7.5f) * 12 : 0), 0);
		// The flashes: the bow gun's two barrels, then one per gun.
		Transform[] flashAt = { bulletPos[0], bulletPos[11], bulletPos[1], bulletPos[2], bulletPos[3], bulletPos[4] };
		GameObject[] muzzle = new GameObject[6];
		for (int i = 0; i < muzzle.Length; i++)
		{
			muzzle[i] = Path(flashAt[i].gameObject, "Muzzle");
			muzzle[i].AddComponent<Muzzle>();
			muzzle[i].active = false;
		}

		L2Boss03Move move = With<L2Boss03Move>(boss, x => {
			x.pathPos = new Transform[] { Child(boss, "Path0", new Vector3(0, 0, 6)) };
			x.boat = boat.transform;
		});
		L2Boss03Shoot shoot = With<L2Boss03Shoot>(boss, x => {
			x.rotateAxis = cube;
			x.bulletPos = bulletPos;
			x.muzzle = muzzle;
			GameObject gun = BossBullet("L2Boss03Bullet"), shell = BossShell("L2Boss03Shell", BulletMove.MoveWay.way1);
			x.bulletPrefab = new Transform[] { gun.transform, gun.transform, shell.transform, shell.transform };
			x.emissionRate = new float[0];
		});
		L2Boss03Control control = With<L2Boss03Control>(boss, x => {
			x.CollisionCube = cube;
			x.BossBlood = new float[] { 100, 80, 80, 100, 100, 200 };
			x.awardPrefab = BossAwards(2, 1, a => a.SkillHealing);
			x.BossBroken = broken;
			x.ExplodeParticle = new GameObject[] { enemyExplode };
			x.spray = Emitters(boss, "Spray", 2);
			x.startMoveTime = 8;
		});
		move.enabled = shoot.enabled = control.enabled = false;
		for (int i = 0; i < 2; i++)
			Add<L2Boss3Floater>(Child(boat, "Pontoon" + i, new Vector3(i * 16 - 8, 0, -4)).gameObject);
		// The box that the rig's trigger meets; off the Enemy layer.
		Box(boss, new Vector3(8, 6, 6));
		Dress(boss);
		return boss;
	}
}
