using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	static Vector2 OnScreen(Vector3 position)
	{
		return Camera.main.WorldToScreenPoint(position);
	}

	static bool Seen(GameObject go)
	{
		Vector2 p = OnScreen(go.transform.position);
		return p.x > 0 && p.x < Screen.width && p.y > 0 && p.y < Screen.height;
	}

	static GameObject[] Named(string name)
	{
		return GameObject.FindGameObjectsWithTag("Enemy").Concat(GameObject.FindGameObjectsWithTag("Dead"))
			.Where(g => g.name == name).ToArray();
	}

	// J11: the wave's spawner waits for the rig; its planes come down the screen with their shadows
	// and fire; damage kills a plane, counts the kill and adds its score.
	[Fact]
	public void PlaneWaveComesWithTheRigFiresAndDies()
	{
		EnterLevel(1);
		HoldFire();
		GameObject group = GameObject.Find("NpcCreate");
		Assert.NotNull(GameObject.Find("PlaneSpawner"));
		Assert.Null(GameObject.Find("EnemyPlane(Clone)"));

		Type("wait 2");
		Assert.True(group == null);
		GameObject[] planes = Named("EnemyPlane(Clone)");
		Assert.Equal(3, planes.Length);
		Assert.True(Seen(planes[0]));
		Assert.Equal(3, UIManager.levelEnemyNum);
		Type("wait 2");
		Assert.NotNull(GameObject.Find("NpcBullet(Clone)"));
		Assert.True(planes[0].transform.FindChild("plane_shadow").position.y < planes[0].transform.position.y);

		Hit("EnemyPlane(Clone)", 1000);
		Assert.Equal("Dead", planes[0].tag);
		Assert.Equal(1, UIManager.destroyEnemyNum);
		Assert.Equal(10, PlaneMaster.TotalScores);
		Assert.Empty(Engine.Errors);
	}

	// The level's planes come again once the player is in the fight (its invincibility over), and
	// their fire reaches it.
	[Fact]
	public void PlanesComeAgainOnceThePlayerFightsAndTheirFireHitsIt()
	{
		EnterLevel(1);
		HoldFire();
		Type("wait 8");
		Assert.Equal(PlaneState.PlaneInvincible, PlaneMaster.planeState);
		GameObject.Find("Tank(Clone)").SendMessage("ApplyDamage", 1000);
		Engine.Step(Program.Frame);
		Assert.Equal(4, UIManager.levelEnemyNum);

		Type("wait 4");
		Assert.Equal(PlaneState.PlaneWar, PlaneMaster.planeState);
		Assert.Equal(7, UIManager.levelEnemyNum);
		Assert.True(PlaneMaster.Health < PlaneMaster.MAXHEALTH);
		Assert.Empty(Engine.Errors);
	}

	// J12: the rig's trigger wakes the tank spawner; the tank drives into view, counts as an enemy,
	// fires and casts its shadow at the player's height; damage destroys it with its shadow, counts
	// the kill and adds its score.
	[Fact]
	public void TankComesWithTheTriggerFiresCastsAShadowAndDies()
	{
		EnterLevel(1);
		HoldFire();
		Assert.False(GameObject.Find("TankSpawner").GetComponent<CreateNpcTank>().enabled);
		Assert.Null(GameObject.Find("Tank(Clone)"));

		Type("wait 7");
		GameObject tank = GameObject.Find("Tank(Clone)");
		Assert.Null(GameObject.Find("TankSpawner"));
		Assert.True(Seen(tank));
		Assert.Equal("Enemy", tank.tag);
		Assert.Equal(4, UIManager.levelEnemyNum);
		Assert.NotNull(GameObject.Find("GroundBullet(Clone)"));
		Vector3 shadow = GameObject.Find("Shadow(Clone)").transform.position;
		Assert.Equal(PlaneMaster.Player.transform.position.y, shadow.y, 2);
		Assert.InRange(Vector2.Distance(OnScreen(tank.transform.position), OnScreen(shadow)), 0, 5);

		int score = PlaneMaster.TotalScores;
		Hit("Tank(Clone)", 1000);
		Type("wait 0.1");
		Assert.Null(GameObject.Find("Tank(Clone)"));
		Assert.Null(GameObject.Find("Shadow(Clone)"));
		Assert.Equal(1, UIManager.destroyEnemyNum);
		Assert.Equal(score + 10, PlaneMaster.TotalScores);
		Assert.Empty(Engine.Errors);
	}

	// A wreck that is hit again, falling or not yet removed, adds no kill and no score.
	[Fact]
	public void EachKillCountsOnce()
	{
		EnterLevel(1);
		HoldFire();
		Type("wait 6");
		GameObject[] enemies = Named("EnemyPlane(Clone)").Append(GameObject.Find("Tank(Clone)")).ToArray();
		Assert.Equal(4, enemies.Length);
		Engine.Seed(2);
		foreach (GameObject e in enemies)
			e.SendMessage("ApplyDamage", 1000);
		Type("wait 0.1");
		Assert.Contains(enemies, e => e != null);
		foreach (GameObject e in enemies)
			if (e != null)
				e.SendMessage("ApplyDamage", 1000);
		Type("wait 0.1");
		Assert.Equal(4, UIManager.destroyEnemyNum);
		Assert.Equal(40, PlaneMaster.TotalScores);
	}

	// A tank whose bridge is shot down falls with it; hit again as it falls, it takes no hit (no
	// flash) and falls on.
	[Fact]
	public void ATankFallingWithItsBridgeTakesNoMoreHits()
	{
		EnterLevel(8);
		HoldFire();
		Type("wait 3");
		GameObject tank = GameObject.Find("Tank(Clone)");
		Assert.Equal("Enemy", tank.tag);
		Hit("Bridge", 1000);
		Assert.Equal("Dead", tank.tag);

		float y = tank.transform.position.y;
		Hit("Tank(Clone)", 1000);
		Assert.NotEqual(Color.red, tank.transform.FindChild("Body").renderer.material.color);
		Type("wait 0.5");
		Assert.True(tank.transform.position.y < y);
		Assert.Equal(1, UIManager.destroyEnemyNum);
	}

	// A planeControl spawner starts when the rig reaches it, not before: three planes from below,
	// and the spawner is gone.
	[Fact]
	public void BomberSpawnerWaitsForTheRigThenSendsThreeFromBelow()
	{
		EnterLevel(8);
		HoldFire();
		GameObject spawner = GameObject.Find("BomberSpawner");
		Assert.NotNull(spawner);
		Assert.Empty(Named("Bomber(Clone)"));

		Type("wait 4");
		Assert.True(spawner == null);
		GameObject[] bombers = Named("Bomber(Clone)");
		Assert.Equal(3, bombers.Length);
		Assert.All(bombers, b => Assert.True(Seen(b)));
		int kills = UIManager.destroyEnemyNum;
		Hit("Bomber(Clone)", 1000);
		Assert.Equal(kills + 1, UIManager.destroyEnemyNum);
		Assert.Equal(50, PlaneMaster.TotalScores);
		Assert.Empty(Engine.Errors);
	}

	// A ship of two gun sections counts as one enemy, and as one kill only once both are down.
	[Fact]
	public void ShipCountsOneKillWhenBothSectionsAreDown()
	{
		EnterLevel(4);
		HoldFire();
		Type("wait 2");
		Assert.True(GameObject.Find("Ship").GetComponent<NpcShip>().enabled);
		Assert.Equal("Enemy", GameObject.Find("ShipCube0").tag);
		int enemies = UIManager.levelEnemyNum, kills = UIManager.destroyEnemyNum;

		Hit("ShipCube0", 1000);
		Type("wait 0.1");
		Assert.Equal("Dead", GameObject.Find("ShipCube0").tag);
		Assert.Equal(kills, UIManager.destroyEnemyNum);
		Hit("ShipCube1", 1000);
		Type("wait 0.1");
		Assert.Equal(kills + 1, UIManager.destroyEnemyNum);
		Assert.Equal(10, PlaneMaster.TotalScores);
		Assert.Equal(enemies, UIManager.levelEnemyNum);
		Assert.Empty(Engine.Errors);
	}

	// Level 5's train runs up from below the screen, slows to fight with both cars, and counts as
	// one enemy and, once both cars are down, one kill.
	[Fact]
	public void TrainRunsUpFightsAndCountsOneKill()
	{
		EnterLevel(5);
		HoldFire();
		Type("wait 4");
		GameObject[] cars = { GameObject.Find("TrainCar0"), GameObject.Find("TrainCar1") };
		Assert.True(Seen(cars[0]));
		Assert.All(cars, c => Assert.Equal("Enemy", c.tag));
		Assert.All(cars, c => Assert.True(c.GetComponent<Attack>().enabled));
		int kills = UIManager.destroyEnemyNum;
		foreach (GameObject car in cars)
			car.SendMessage("ApplyDamage", 60);
		Type("wait 0.1");
		Assert.Equal(kills + 1, UIManager.destroyEnemyNum);
		Assert.Empty(Engine.Errors);
	}
}
