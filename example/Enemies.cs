using System;
using UnityEngine;

/// <summary>
/// The level scenes' enemies: the prefabs that spawners make (built once) and, per level, the
/// spawners and enemies that its scene file holds, placed ahead of the camera rig so that they come
/// into view in the first seconds of the run.
/// </summary>
public static partial class Scene
{
	static GameObject npcBullet, groundBullet, enemyExplode, enemyExplodeSound, enemyPlane, bomber, tank, boat, skid;

	// The layer that the player's bullets and lasers hit (LayerMask "Enemy").
	const int EnemyLayer = 8;

	// How far a bullet's ray sweeps over the ground in one physics step (its step of 3 at the plane's
	// depth, 30 under the camera, is 10 at the ground's, 100, and grows with the depth): the hit
	// blocks of the bosses and the train, which hold still on the screen while they fight, are no
	// less deep where they fight, and no block covers another, so that no step passes over one.
	const float BulletStep = 10;

	// Where the rig starts, how fast it advances, how far ahead its trigger wakes things, and the
	// pickups that enemies drop.
	static Vector3 rig;
	static float rigSpeed, triggerAhead;
	static AwardMaster awards;

	// When the player has come in and its invincibility is over (PlaneCtrl: 1.5 s and 7 s), each
	// level's planes come again.
	const float InTheFight = 10;

	static partial void PlaceEnemies(int index, GameObject control)
	{
		if (index > 16)
			return;
		EnemyPrefabs();
		rig = control.transform.position;
		rigSpeed = control.GetComponent<Control>().ForwardSpeed;
		Transform trigger = control.transform.FindChild("Trigger");
		triggerAhead = trigger.localPosition.z + trigger.GetComponent<Collider>().size.z / 2;
		awards = Manager.GetComponent<AwardMaster>();
		// The rig's own box: the plane spawners start when it reaches them.
		Box(control, new Vector3(40, 160, 10));
		Obj("NPCManager", null).AddComponent<NPCManager>();
		switch (index)
		{
			case 1: PlaneWave(PATH.DOWNWARD1, 1); Tanks(CreateNpcTank.CreatWay.way1, 1); Ground(); break;
			case 2: PlaneWave(PATH.DOWNWARD2, 1); Bombers(PLANEPATH.ABOVE, 2); BoatAt(1); break;
			case 3: PlaneWave(PATH.UP_ARC, 1); Bombers(PLANEPATH.LEfT, 1); BuildingAt(); break;
			case 4: PlaneWave(PATH.HELICOPTER, 1); ShipAt(); TowerAt(); break;
			case 5: PlaneWave(PATH.DOWN_ARC, 1); TrainAt(); Tanks(CreateNpcTank.CreatWay.way3, 1); Skids(); Ground(); break;
			case 6: PlaneWave(PATH.ROW_LEFT_RIGHT, 1); Carriers(); BoatAt(1); break;
			case 7: PlaneWave(PATH.X_ROTATE, 1); Tanks(CreateNpcTank.CreatWay.way1, 2); ChangeBlood(); break;
			case 8: Bombers(PLANEPATH.BELOW, 1); Tanks(CreateNpcTank.CreatWay.way2, 0); GunTower(); break;
			case 9: PlaneWave(PATH.LEFT_ARC, 1); DefenseTowerAt(Way.isFlower); TrainAt(); break;
			case 10: PlaneWave(PATH.SCREEN_CIRCLE_RIGHT, 1); ShipAt(); DefenseTowerAt(Way.ordinary); break;
			case 11: PlaneWave(PATH.DOWNWARD_ROTATE, 1); Bombers(PLANEPATH.RIGHT, 1); Tanks(CreateNpcTank.CreatWay.way1, 1); break;
			case 12: PlaneWave(PATH.MIDDLE_LEFT, 1); BuildingAt(); BoatAt(1); break;
			case 13: PlaneWave(PATH.UP_S, 1); Carriers(); DefenseTowerAt(Way.pingpang); break;
			case 14: PlaneWave(PATH.DOWNWARD3, 1); Bombers(PLANEPATH.RIGHT1, 1); TowerAt(); break;
			case 15: PlaneWave(PATH.DOWNWARD4, 1); ShipAt(); GunTower(); break;
			case 16: PlaneWave(PATH.LEFT_UP_RIGHT_DOWN, 1); Bombers(PLANEPATH.LEfT1, 1); Tanks(CreateNpcTank.CreatWay.way2, 0); break;
		}
	}

	// ---- where things go ----

	/// <summary>
	/// Where a spawner (a box 10 deep) at height y meets the rig's box (10 deep) after that many
	/// seconds of the run.
	/// </summary>
	static Vector3 RigReaches(float seconds, float y, float x = 0)
	{
		return new Vector3(x, y, rig.z + rigSpeed * seconds + 10);
	}

	/// <summary>
	/// Where a spawner (a box 10 deep) on the ground meets the rig's "Trigger" after that many
	/// seconds.
	/// </summary>
	static Vector3 TriggerReaches(float seconds, float x = 0)
	{
		return new Vector3(x, 0, rig.z + rigSpeed * seconds + triggerAhead + 5);
	}

	/// <summary>
	/// A point on the ground that many units ahead of the rig's start.
	/// </summary>
	static Vector3 GroundAhead(float z, float x = 0)
	{
		return new Vector3(x, 0, rig.z + z);
	}

	static GameObject At(GameObject go, Vector3 position, float yaw = 0)
	{
		go.transform.position = position;
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return go;
	}

	static Transform Point(string name, Vector3 position)
	{
		return At(Obj(name, null), position).transform;
	}

	static Transform Child(GameObject parent, string name, Vector3 local)
	{
		Transform t = Path(parent, name).transform;
		t.localPosition = local;
		return t;
	}

	// ---- building blocks ----

	/// <summary>
	/// Adds a component with the given fields set first; the scene fills the rest.
	/// </summary>
	static T With<T>(GameObject go, Action<T> set) where T : Component
	{
		T c = go.AddComponent<T>();
		set(c);
		Engine.Fill(c);
		return c;
	}

	/// <summary>
	/// An enemy's hit box: on the Enemy layer, with its tag, and the hit flash on its body.
	/// </summary>
	static GameObject HitBox(GameObject go, string tag, Vector3 size, Transform body)
	{
		if (tag != null)
			go.tag = tag;
		go.layer = EnemyLayer;
		Box(go, size);
		(go.GetComponent<MaterialFlash>() ?? go.AddComponent<MaterialFlash>()).body = new Transform[] { body };
		Dress(go);
		return go;
	}

	static GameObject Emitter(GameObject parent, string name)
	{
		GameObject go = Path(parent, name);
		go.AddComponent<ParticleEmitter>().emit = false;
		return go;
	}

	/// <summary>
	/// A ground gun: an Attack, off until its owner starts it, firing from one point.
	/// </summary>
	static Attack Gun(GameObject owner, GameObject at)
	{
		Attack a = With<Attack>(owner, x => {
			x.bullet = groundBullet;
			x.firePoint = new Transform[] { Child(at, "FirePoint", new Vector3(0, 1, 2)) };
		});
		a.enabled = false;
		return a;
	}

	static void EnemyPrefabs()
	{
		if (npcBullet != null)
			return;
		enemyExplode = Prefab("EnemyExplode", typeof(ParticleEmitter));
		enemyExplodeSound = Prefab("EnemyExplodeSound", typeof(AudioSource), typeof(SoundEffect));

		npcBullet = Engine.Prefab("NpcBullet");
		With<NPCBullet>(npcBullet, b => b.Demage = new int[] { 4, 5, 6, 7, 8, 9 });
		Box(npcBullet, Vector3.one);
		groundBullet = Engine.Prefab("GroundBullet");
		With<BulletMove>(groundBullet, b => {
			b.Demage = new int[] { 5, 6, 7, 8, 9, 10 };
			b.speed = 20;
			b.expEffect = enemyExplode;
			b.explodeParticle = enemyExplode.transform;
		});
		Box(groundBullet, Vector3.one);
		Dress(npcBullet);
		Dress(groundBullet);

		enemyPlane = Engine.Prefab("EnemyPlane");
		With<NPCPlaneMotion>(enemyPlane, p => {
			p.Bullet = npcBullet;
			p.FirePoint = new Transform[] { Child(enemyPlane, "FirePoint0", new Vector3(0, 0, 2)),
				Child(enemyPlane, "FirePoint1", new Vector3(-1.5f, 0, 1)), Child(enemyPlane, "FirePoint2", new Vector3(1.5f, 0, 1)) };
			p.Explode = p.Effect = enemyExplode;
			p.explodeSoundEffect = enemyExplodeSound;
		});
		Path(enemyPlane, "propeller").AddComponent<propeller>();
		HitBox(enemyPlane, "Enemy", new Vector3(4, 2, 4), enemyPlane.GetComponent<NPCPlaneMotion>().body.transform);

		bomber = Engine.Prefab("Bomber");
		planeControl bc = With<planeControl>(bomber, p => {
			p.exploed = enemyExplode;
			p.bullet = npcBullet;
			p.continuous = 3;
			p.firePoint = new Transform[] { Child(bomber, "FirePoint0", new Vector3(-2, 0, 2)), Child(bomber, "FirePoint1", new Vector3(2, 0, 2)) };
		});
		// NPCcreateor hands no pickup on: these planes drop none.
		bc.article = null;
		HitBox(bomber, "Enemy", new Vector3(6, 2, 5), bc.planebody.transform);

		tank = Engine.Prefab("Tank");
		NpcTank t = With<NpcTank>(tank, x => {
			x.path = new Transform[0];
			x.brokenBody = new Transform[] { Path(tank, "Body").transform, Path(tank, "Turret").transform };
			x.smokingParticle = Emitter(tank, "Smoke").transform;
			x.explodePrefab = enemyExplode;
			x.explodeSoundEffect = enemyExplodeSound;
		});
		Gun(tank, Path(tank, "Turret"));
		HitBox(tank, null, new Vector3(4, 3, 6), t.brokenBody[0]);

		boat = Engine.Prefab("Boat");
		GameObject cannon = Path(boat, "Cannon");
		GameObject[] muzzles = { Path(cannon, "Muzzle0"), Path(cannon, "Muzzle1") };
		foreach (GameObject m in muzzles)
		{
			m.AddComponent<Muzzle>();
			m.active = false;
		}
		MinBoat b = With<MinBoat>(boat, x => {
			x.moveSpeed = 5;
			x.muzzle = muzzles;
			x.bulletPos = new Transform[] { Child(cannon, "BulletPos0", new Vector3(-1, 0, 2)), Child(cannon, "BulletPos1", new Vector3(1, 0, 2)) };
			x.bulletPrefab = groundBullet;
			x.cannonShelf = new Transform[] { cannon.transform };
			x.brokenBody = new Transform[] { Path(boat, "Hull").transform };
			x.explodeSoundEffect = enemyExplodeSound;
			x.explodePrefab = enemyExplode;
		});
		HitBox(boat, null, new Vector3(4, 3, 8), b.brokenBody[0]);

		skid = Engine.Prefab("Skid");
		With<TankSkid>(skid, x => { });
		Dress(skid);
	}

	// ---- the level's spawners and enemies ----

	/// <summary>
	/// A wave of three planes along that path, from a spawner that the rig reaches after that many
	/// seconds. Spawners sit in a group that goes when its last one has spawned.
	/// </summary>
	static void PlaneWave(PATH path, float seconds)
	{
		GameObject group = Obj("NpcCreate", null);
		GameObject spawner = At(Obj("PlaneSpawner", group, "npcCreate"), RigReaches(seconds, 50));
		With<NPCPlaneCreater>(spawner, s => {
			s.path = path;
			s.prefabPlane = enemyPlane;
			s.startBulletTime = 1;
			s.article = new GameObject[] { awards.SilverCoin, awards.SilverCoin, awards.GoldCoin, null, null };
		});
		Box(spawner, new Vector3(20, 10, 10));
		if (seconds < InTheFight)
			PlaneWave(path, InTheFight);
	}

	/// <summary>
	/// planeControl planes: three from below, one from the other paths.
	/// </summary>
	static void Bombers(PLANEPATH path, float seconds)
	{
		GameObject spawner = At(Obj("BomberSpawner", null), RigReaches(seconds, path == PLANEPATH.BELOW ? 25 : 50));
		With<NPCcreateor>(spawner, s => {
			s.plane = bomber;
			s.path = path;
		});
		Box(spawner, new Vector3(20, 10, 10));
		if (seconds < InTheFight)
			Bombers(path, InTheFight);
	}

	/// <summary>
	/// Two planes on a carrier just below the screen that take off, climb up the screen and break
	/// left and right; the object that wakes them is on screen.
	/// </summary>
	static void Carriers()
	{
		GameObject[] planes = new GameObject[2];
		for (int i = 0; i < planes.Length; i++)
		{
			GameObject p = At(Obj("CarrierPlane" + i, null), GroundAhead(-60, i * 10 - 5));
			int n = i;
			CarrierPlane c = With<CarrierPlane>(p, x => {
				x.Bullet = npcBullet;
				x.FirePoint = new Transform[] { Child(p, "FirePoint", new Vector3(0, 0, 2)) };
				x.Explode = enemyExplode;
				x.explodeSoundEffect = enemyExplodeSound;
				x.Article = awards.SilverCoin;
				x.path = n == 0 ? CarrierPlanePaht.Left : CarrierPlanePaht.Right;
			});
			HitBox(p, "Enemy", new Vector3(4, 2, 4), c.body.transform);
			p.active = false;
			planes[i] = p;
		}
		GameObject wake = At(Obj("CarrierDeck", null), GroundAhead(0));
		With<startCarrierPlane>(wake, s => s.planes = planes);
	}

	/// <summary>
	/// A tank spawner that the rig's trigger reaches after that many seconds: way1 one tank, way3
	/// three in a row, way2 a bridge that keeps a tank on it until it is shot down.
	/// </summary>
	static void Tanks(CreateNpcTank.CreatWay way, float seconds)
	{
		Vector3 at = TriggerReaches(seconds, 8);
		GameObject spawner = At(Obj(way == CreateNpcTank.CreatWay.way2 ? "Bridge" : "TankSpawner", null, "npcCreate1"), at);
		Transform[] path = { Point("TankPath0", at + new Vector3(0, 0, -60)), Point("TankPath1", at + new Vector3(-30, 0, -160)) };
		CreateNpcTank s = With<CreateNpcTank>(spawner, x => {
			x.creatWay = way;
			x.tankPrefab = tank.transform;
			x.tankPathPos = path;
			x.awardPrefab = awards.GoldCoin;
			x.screenInSpeed = 2;
			x.shootWaitTime = 1;
			x.TankNum = way == CreateNpcTank.CreatWay.way1 ? 1 : way == CreateNpcTank.CreatWay.way2 ? 2 : 3;
			x.houseBody = new Transform[0];
			x.explodePos = new Transform[0];
			x.bridge = new Transform[0];
			x.explodeEffect = enemyExplode;
			x.explodeSoundEffect = enemyExplodeSound;
		});
		if (way == CreateNpcTank.CreatWay.way2)
		{
			s.bridge = new Transform[] { Path(spawner, "BridgeLeft").transform, Path(spawner, "BridgeRight").transform, Path(spawner, "BridgeBroken").transform };
			s.setEnemyWaitTime = 1;
			HitBox(spawner, null, new Vector3(10, 4, 10), s.bridge[0]);
			s.bridge[2].renderer.enabled = false;
		}
		else
			Box(spawner, new Vector3(10, 10, 10));
		s.enabled = false;
	}

	/// <summary>
	/// A boat spawner that the trigger reaches after that many seconds; the boat sails down the
	/// screen.
	/// </summary>
	static void BoatAt(float seconds)
	{
		Vector3 at = TriggerReaches(seconds, -8);
		GameObject spawner = At(Obj("BoatSpawner", null), at, 180);
		With<CreateNpcBoat>(spawner, x => {
			x.boatPrefab = boat.transform;
			x.pathPos = new Transform[] { Point("BoatPath0", at + new Vector3(0, 0, -50)), Point("BoatPath1", at + new Vector3(20, 0, -150)) };
			x.awardPrefab = awards.GoldCoin;
		});
		Box(spawner, new Vector3(10, 10, 10));
	}

	/// <summary>
	/// A ship with two gun sections, just inside the trigger, that sails down the screen once woken.
	/// </summary>
	static void ShipAt()
	{
		Vector3 at = GroundAhead(75);
		GameObject ship = At(Obj("Ship", null), at);
		Transform[] cubes = new Transform[2];
		for (int i = 0; i < cubes.Length; i++)
		{
			GameObject cube = Path(ship, "ShipCube" + i);
			cube.transform.localPosition = new Vector3(0, 2, i * 8 - 4);
			With<BoxCollision>(cube, x => x.smoking = Emitter(cube, "Smoke"));
			Gun(ship, cube);
			cube.layer = EnemyLayer;
			Box(cube, new Vector3(5, 2, 5));
			cubes[i] = cube.transform;
		}
		NpcShip s = With<NpcShip>(ship, x => {
			x.startShootTime = 1;
			x.screenInSpeed = 2;
			x.award = new GameObject[] { awards.SilverCoin, awards.GoldCoin };
			x.path = new Transform[] { Point("ShipPath0", at + new Vector3(0, 0, -60)), Point("ShipPath1", at + new Vector3(0, 0, -200)) };
			x.body = new Transform[] { Path(ship, "ShipCube0/Deck").transform, Path(ship, "ShipCube1/Deck").transform, Path(ship, "Hull").transform };
			x.colliderCube = cubes;
		});
		s.enabled = false;
		With<CreateNpcShip>(ship, x => {
			x.ship = ship.transform;
			x.waterSplash = new Transform[] { Emitter(ship, "Splash").transform };
		});
		Box(ship, new Vector3(10, 4, 20));
		Dress(ship);
	}

	/// <summary>
	/// A train of two armed cars that runs up from below the screen and slows to fight.
	/// </summary>
	static void TrainAt()
	{
		GameObject train = At(Obj("Train", null), GroundAhead(-50, 10));
		Transform[] cars = new Transform[2];
		for (int i = 0; i < cars.Length; i++)
		{
			GameObject car = Path(train, "TrainCar" + i);
			car.transform.localPosition = new Vector3(0, 1, -BulletStep * i);
			Gun(car, car);
			With<BoxCollision>(car, x => {
				x.maxBlood = 60;
				x.smoking = Emitter(car, "Smoke");
			});
			car.layer = EnemyLayer;
			Box(car, new Vector3(3, 3, BulletStep));
			cars[i] = car.transform;
		}
		With<MinTrain>(train, x => {
			x.cubeCollision = cars;
			x.awardPrefab = new Transform[] { awards.GoldCoin.transform };
		});
		Dress(train);
	}

	/// <summary>
	/// An armed building just inside the trigger that opens and fires.
	/// </summary>
	static void BuildingAt()
	{
		GameObject building = At(Obj("Building", null), GroundAhead(65, -8));
		Building x = With<Building>(building, b => {
			b.brokenBody = new Transform[] { Path(building, "Roof").transform };
			b.awardPrefab = new Transform[] { awards.GoldCoin.transform };
			b.explodeParticles = enemyExplode;
			b.explodeSoundEffect = enemyExplodeSound;
		});
		x.animaBuilding.gameObject.AddComponent<Animation>();
		x.enabled = false;
		Gun(building, building);
		HitBox(building, null, new Vector3(10, 8, 10), x.brokenBody[0]);
	}

	/// <summary>
	/// A turret on the ground that wakes when it has been on screen.
	/// </summary>
	static void DefenseTowerAt(Way way)
	{
		GameObject tower = At(Obj("DefenseTower", null), GroundAhead(45, -6), 180);
		DefenseTower d = With<DefenseTower>(tower, x => {
			x.exploed = enemyExplode;
			x.bullet = groundBullet;
			x.ExplodeSound = enemyExplodeSound;
			x.firePoint = new Transform[] { Child(tower, "FirePoint0", new Vector3(-1, 2, 2)), Child(tower, "FirePoint1", new Vector3(1, 2, 2)) };
			x.body = new GameObject[] { Path(tower, "Base"), Path(tower, "Head") };
			x.flash = new GameObject[] { Path(tower, "FirePoint0/Flash"), Path(tower, "FirePoint1/Flash") };
			x.article = awards.SilverCoin;
			x.way = way;
			x.bullet_gap = 1;
		});
		HitBox(tower, null, new Vector3(5, 5, 5), d.body[1].transform);
		foreach (GameObject f in d.flash)
			f.renderer.enabled = false;
	}

	/// <summary>
	/// A gun tower that fires as long as it is an enemy.
	/// </summary>
	static void TowerAt()
	{
		GameObject tower = At(Obj("Tower", null), GroundAhead(40, 8), 180);
		Tower t = With<Tower>(tower, x => {
			x.bullet = groundBullet;
			x.explode = enemyExplode;
			x.explodeSoundEffect = enemyExplodeSound;
			x.firePoint = Child(tower, "FirePoint", new Vector3(0, 3, 2));
		});
		HitBox(tower, "Enemy", new Vector3(4, 6, 4), t.firePoint);
		t.flash.renderer.enabled = false;
	}

	/// <summary>
	/// A cube tower with a gun, whose texture breaks when it is shot down.
	/// </summary>
	static void GunTower()
	{
		GameObject tower = At(Obj("GunTower", null), GroundAhead(50, -10), 180);
		cube1 c = With<cube1>(tower, x => {
			x.explode = enemyExplode;
			x.explodeSound = enemyExplodeSound;
		});
		Gun(tower, tower).enabled = true;
		HitBox(tower, "Enemy", new Vector3(4, 6, 4), c.tower);
	}

	/// <summary>
	/// The ground under the level: wrecks that fall on it are gone.
	/// </summary>
	static void Ground()
	{
		GameObject ground = At(Obj("Ground", null), GroundAhead(1000, 0) + new Vector3(0, -5, 0));
		With<GroundCollider>(ground, x => x.exploed = enemyExplode);
		Box(ground, new Vector3(400, 10, 2400));
	}

	/// <summary>
	/// The pool of tank tread marks.
	/// </summary>
	static void Skids()
	{
		With<SkidManager>(Obj("SkidManager", null), x => x.bossSkidPrefab = skid.transform);
	}

	/// <summary>
	/// Sets the health of the level's plane and tank spawners.
	/// </summary>
	static void ChangeBlood()
	{
		With<changeBlood>(Obj("ChangeBlood", null), x => {
			x.a = 8;
			x.b = 60;
		});
	}
}
