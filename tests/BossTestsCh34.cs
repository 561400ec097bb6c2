using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// J13, chapters 3 and 4.
/// </summary>
public partial class BossTests : GameTest
{
	/// <summary>
	/// The player shoots down the level's other enemies in view (their hit boxes take a bullet's
	/// damage), so that their fire does not outlast the player's lives in a long fight.
	/// </summary>
	static void ClearOthers34(GameObject boss)
	{
		foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			Transform t = e.transform;
			while (t != null && t != boss.transform)
				t = t.parent;
			if (t == null && OnScreen(e.transform))
				e.SendMessage("ApplyDamage", 1000);
		}
	}

	// L3Boss01: waits below the screen for the terrain, comes up and slows into a fight; each
	// quarter of its health lost changes its attacks (the cannon turns at the last), and death
	// breaks it, drops its coins and ends the level.
	[Fact]
	public void L3Boss01ComesUpFightsByQuartersAndEndsTheLevel()
	{
		EnterBossLevel(5);
		GameObject boss = GameObject.Find("L3Boss01");
		Attack[] attacks = boss.transform.GetComponents<Attack>();
		Type("wait 8");
		Assert.True(GameObject.Find("CyclicTerrain").GetComponent<CyclicTerrainMove>().startMove);
		Assert.NotEqual("Enemy", boss.tag);
		Type("wait 5");
		Assert.Equal("Enemy", boss.tag);
		Assert.True(OnScreen(boss.transform));
		Assert.Equal(new[] { true, false, false, false }, Enabled(attacks));
		Assert.True(Comes("BossBullet(Clone)"));

		Hit("L3Boss01", 500);
		Type("wait 0.1");
		Assert.Equal(new[] { true, true, false, false }, Enabled(attacks));
		Hit("L3Boss01", 500);
		Type("wait 0.1");
		Assert.Equal(new[] { false, false, true, false }, Enabled(attacks));
		Assert.False(boss.GetComponentInChildren<Animation>().isPlaying);
		Hit("L3Boss01", 500);
		Type("wait 0.1");
		Assert.Equal(new[] { false, false, true, true }, Enabled(attacks));
		Assert.True(boss.GetComponentInChildren<Animation>().isPlaying);
		Hit("L3Boss01", 500);
		Assert.Equal("Dead", boss.tag);
		Assert.Equal("L3Boss01Broken", boss.transform.FindChild("Hull").renderer.material.name);
		Assert.NotNull(GameObject.Find("GoldCoin(Clone)"));
		AssertLevelOverOnce();
	}

	// L3Boss01: one hit from the first quarter to the last, or to death, stops the first attacks.
	[Theory]
	[InlineData(1500, true)]
	[InlineData(2000, false)]
	public void L3Boss01HitPastPhasesStopsTheirAttacks(int damage, bool lastPhase)
	{
		Assert.Equal(new[] { false, false, false, lastPhase }, AttacksAfterOneHit(5, "L3Boss01", 13, damage));
	}

	// L3Boss2: starts with its terrain, holds still for eight seconds and comes down into view; its
	// pods fire and take damage, fall and are gone on the ground; only then does the body open, fire
	// (not on its sweep back) and take damage; its death ends the level.
	[Fact]
	public void L3Boss2LosesItsPodsThenItsBodyAndEndsTheLevel()
	{
		EnterBossLevel(6);
		GameObject boss = GameObject.Find("L3Boss2");
		Attack[] attacks = boss.transform.GetComponentsInChildren<Attack>();
		GameObject left = GameObject.Find("LeftPod"), right = GameObject.Find("RightPod");
		Type("wait 9");
		Assert.True(boss.transform.FindChild("CyclicTerrain").GetComponent<CyclicTerrainMove>().startMove);
		Assert.Equal(new[] { false, false, false, false }, Enabled(attacks));
		Type("wait 2");
		Assert.True(OnScreen(left.transform) && OnScreen(right.transform));
		Assert.Equal(new[] { true, false, true, true }, Enabled(attacks));
		Assert.True(Comes("BossBullet(Clone)"));

		Hit("L3Boss2", 5000);
		Hit("LeftPod", 400);
		Type("wait 0.1");
		Assert.Equal(new[] { true, false, false, true }, Enabled(attacks));
		Assert.Equal("Dead", left.tag);
		Assert.NotEqual("Dead", boss.tag);
		Hit("RightPod", 400);
		Type("wait 0.1");
		Assert.True(right.transform.position.y < 30);
		Type("wait 3");
		Assert.True(left == null && right == null);
		Assert.Equal("Enemy", boss.tag);
		Assert.Equal(new[] { true, true }, Enabled(attacks.Take(2).ToArray()));
		// Its sweep back (Move2) holds its fire: its last shots are gone well before its end.
		DodgeAll();
		Type("wait 27");
		Assert.Null(GameObject.Find("BossBullet(Clone)"));

		Hit("L3Boss2", 1500);
		AssertLevelOverOnce();
		Assert.NotNull(GameObject.Find("GoldCoin(Clone)"));
	}

	// Level03_3Boss: waits well behind the rig, flies past it, takes its stand at z 920 at half
	// size and fights with guns and Boss3Bullet missiles; under half health it sways and alternates
	// its charge lights with missiles; its death ends the level.
	[Fact]
	public void Level03_3BossFliesPastTakesItsStandAndEndsTheLevel()
	{
		EnterBossLevel(7);
		GameObject boss = GameObject.Find("Level03_3Boss");
		Attack[] attacks = boss.transform.GetComponents<Attack>();
		ParticleEmitter[] charge = boss.transform.GetComponentsInChildren<ParticleEmitter>().Where(e => e.name == "Charge").ToArray();
		Type("wait 6");
		Assert.Equal(new Vector3(0, 65, 920), boss.transform.position);
		Assert.Equal(0.5f, boss.transform.localScale.x);
		Assert.NotEqual("Enemy", boss.tag);
		Type("wait 6");
		Assert.Equal("Enemy", boss.tag);
		Assert.True(OnScreen(boss.transform));
		Assert.Equal(new[] { true, true }, Enabled(attacks));
		Assert.True(Comes("BossBullet(Clone)"));
		Assert.True(Comes("Boss3Missile(Clone)"));

		Hit("Level03_3Boss", 1501);
		Type("wait 0.1");
		Assert.Equal(new[] { false, false }, Enabled(attacks));
		Assert.True(charge.All(e => e.emit));
		Type("wait 5");
		Assert.Equal(new[] { false, true }, Enabled(attacks));
		Assert.True(charge.All(e => !e.emit));

		Hit("Level03_3Boss", 1500);
		Assert.Equal("Dead", boss.tag);
		AssertLevelOverOnce();
		Assert.NotNull(GameObject.Find("GoldCoin(Clone)"));
	}

	// L4Boss1: stands until the rig has passed it, then flies up into view; its armoured parts open
	// two by two (each smokes at half its health; the engines and the tail fall away), then its
	// hull, whose death ends the level.
	[Fact]
	public void L4Boss1OpensItsPartsPhaseByPhaseAndEndsTheLevel()
	{
		EnterBossLevel(8);
		GameObject boss = GameObject.Find("L4Boss1");
		Attack[] attacks = boss.transform.GetComponents<Attack>();
		Type("wait 9");
		Assert.False(boss.GetComponent<L4Boss1>().enabled);
		Type("wait 3");
		Assert.True(OnScreen(boss.transform.FindChild("Fuselage")));
		Assert.Equal(new[] { "Untagged", "Enemy", "Untagged", "Untagged", "Untagged", "Untagged", "Enemy", "Untagged", "Untagged", "Untagged" },
			boss.GetComponent<L4Boss1>().cubeCollision.Select(c => c.tag).ToArray());
		Assert.Equal(new[] { false, true, false, false, false, false, true, false }, Enabled(attacks));
		Assert.True(Comes("BossBullet(Clone)"));

		string[][] phases = { new[] { "Part6" }, new[] { "Part2", "Part5" }, new[] { "Part8", "Part9" }, new[] { "Part0" },
			new[] { "Part7" }, new[] { "Part3", "Part4" } };
		GameObject part1 = GameObject.Find("Part1");
		Hit("Part1", 150);
		Assert.True(part1.transform.FindChild("Smoke").particleEmitter.emit);
		Assert.Equal("Enemy", part1.tag);
		Hit("Part1", 150);
		foreach (string[] parts in phases)
		{
			Assert.All(parts, p => Assert.Equal("Enemy", GameObject.Find(p).tag));
			Assert.NotEqual("Enemy", boss.tag);
			foreach (string p in parts)
				Hit(p, 300);
			Type("wait 0.1");
		}
		Assert.True(GameObject.Find("Part8").transform.position.y < 20);
		Assert.Equal(new[] { false, false, false, false, false, false, false, true }, Enabled(attacks));
		Assert.Equal("Enemy", boss.tag);

		Hit("L4Boss1", 2000);
		Type("wait 0.1");
		Assert.False(attacks[7].enabled);
		AssertLevelOverOnce();
		Assert.NotNull(GameObject.Find("GoldCoin(Clone)"));
	}

	// level04_boss_02: rises from the sea once low enough on the screen, then fights with three groups of guns, backing
	// down the screen between them; each group opens after its own delay and the boss moves on once
	// the whole group is down; the last group falls to the player's bullets from under each of its
	// launchers, which ends the level.
	[Fact]
	public void Level04Boss02FightsThreeGroupsAndEndsTheLevel()
	{
		EnterBossLevel(9);
		GameObject boss = GameObject.Find("level04_boss_02");
		Attack[] attacks = boss.transform.GetComponents<Attack>();
		level04_boss_02 script = boss.GetComponent<level04_boss_02>();
		Type("wait 5");
		Assert.InRange(boss.transform.position.y, 10, 25);
		// A slow device: frames of 0.25 s, longer than the 0.1 s in which the first group opens.
		Engine.Run(4, 0.25f);
		Assert.All(script.war1G, t => Assert.Equal("Enemy", t.tag));
		Assert.All(script.war1G, t => Assert.True(OnScreen(t)));
		Assert.Equal(new[] { true, true, true, false, false, false, false, false, false, false }, Enabled(attacks));
		Assert.True(Comes("BossBullet(Clone)"));

		Hit("Turret0", 300);
		Hit("Turret1", 300);
		Type("wait 1");
		Assert.Equal(new[] { false, false, true }, Enabled(attacks.Take(3).ToArray()));
		Assert.All(script.war2G, t => Assert.NotEqual("Enemy", t.tag));
		float z = boss.transform.position.z;
		Hit("Turret2", 300);
		Type("wait 1");
		Assert.True(boss.transform.position.z < z);
		Type("wait 5");
		Assert.All(script.war2G, t => Assert.Equal("Enemy", t.tag));
		Assert.All(script.war2G, t => Assert.True(OnScreen(t)));
		Assert.Equal(new[] { true, true, true, true }, Enabled(attacks.Skip(3).Take(4).ToArray()));

		Hit("Battery0", 300);
		Hit("Battery1", 300);
		Type("wait 7");
		Assert.All(script.war3G, t => Assert.Equal("Enemy", t.tag));
		Assert.All(script.war3G, t => Assert.True(OnScreen(t)));
		Assert.Equal(new[] { true, true }, Enabled(attacks.Skip(7).Take(2).ToArray()));
		Assert.Equal(0, levelOvers.count);

		DodgeAll();
		FireUnder("Launcher0", 12);
		FireUnder("Launcher1", 12);
		AssertLevelOverOnce();
		Assert.NotNull(GameObject.Find("GoldCoin(Clone)"));
	}

	// L4Boss3: the trigger wakes the carrier, which brings the rig (and the player, whose height its
	// shots keep) down and backs down the screen; five groups of turrets open one after another,
	// each once the one before is down; three seconds into the third phase two deck planes take
	// off, unhurt until they have flown their manoeuvre; after the last turret the carrier speeds
	// off, the rig climbs back and the level ends.
	[Fact]
	public void L4Boss3OpensFiveTurretGroupsLaunchesPlanesAndEndsTheLevel()
	{
		EnterBossLevel(10);
		GameObject boss = GameObject.Find("L4Boss3");
		Attack[] attacks = boss.transform.GetComponents<Attack>();
		Transform[] turrets = boss.GetComponent<L4Boss3>().cubeCollision;
		Transform rig = GameObject.Find("Control").transform;
		GameObject plane = GameObject.Find("DeckPlane0");
		for (int i = 0; i < 6; i++)
		{
			Type("wait 3");
			ClearOthers34(boss);
		}
		Assert.True(boss.GetComponent<L4Boss3>().enabled);
		Assert.InRange(rig.position.y, 60, 65);
		int[][] groups = { new[] { 0, 1 }, Enumerable.Range(2, 10).ToArray(), Enumerable.Range(13, 4).ToArray(),
			Enumerable.Range(17, 4).ToArray(), Enumerable.Range(21, 6).ToArray() };
		float[] waits = { 0.5f, 5.5f, 5.5f, 2.5f, 0.1f };
		for (int g = 0; g < groups.Length; g++)
		{
			Type("wait " + waits[g]);
			Assert.Equal(groups[g], Enumerable.Range(0, turrets.Length).Where(i => turrets[i].tag == "Enemy").ToArray());
			Assert.All(groups[g], i => Assert.True(attacks[i].enabled && OnScreen(turrets[i])));
			Assert.True(Comes("BossBullet(Clone)"));
			Assert.Equal(35, GameObject.Find("BossBullet(Clone)").transform.position.y, 1);
			if (g == 2)
			{
				Assert.False(plane.GetComponent<level04_03plane>().enabled);
				Type("wait 3");
				Assert.True(plane.GetComponent<level04_03plane>().enabled);
				Hit("DeckPlane0", 30);
				Type("wait 8.5");
				Assert.True(plane != null && OnScreen(plane.transform));
				int kills = UIManager.destroyEnemyNum;
				Hit("DeckPlane0", 30);
				Assert.True(plane == null);
				Assert.Equal(kills + 1, UIManager.destroyEnemyNum);
			}
			foreach (int i in groups[g])
				Hit("Turret" + i, 300);
			Type("wait 0.1");
			Assert.All(groups[g], i => Assert.False(attacks[i].enabled));
		}
		Type("wait 9");
		Assert.Equal(0, levelOvers.count);
		Type("wait 1");
		Assert.InRange(rig.position.y, 95, 100);
		AssertLevelOverOnce();
		Assert.NotNull(GameObject.Find("GoldCoin(Clone)"));
	}
}
