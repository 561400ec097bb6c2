using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// J13, chapters 5 and 6.
/// </summary>
public partial class BossTests : GameTest
{
	/// <summary>
	/// The plane dodges every hit (its own dodge chance at the top), so that the long fights cost
	/// no life.
	/// </summary>
	static void DodgeAll()
	{
		PlaneMaster.Miss = 100;
	}

	// Level 11: L5Boss1 flies into view and attacks; its health picks the attacks (0-2, then 3-5
	// at 75%, then 5 and 6 at 40%).
	[Fact]
	public void L5Boss1ChangesAttacksWithItsHealthAndDies()
	{
		EnterBossLevel(11);
		DodgeAll();
		GameObject boss = GameObject.Find("L5Boss1");
		Attack[] attacks = boss.transform.GetComponents<Attack>();
		Type("wait 8");
		Assert.Equal("Untagged", boss.tag);
		Assert.Null(GameObject.Find("HeavyBullet(Clone)"));

		Type("wait 2");
		Assert.Equal("Enemy", boss.tag);
		Assert.Equal(new[] { true, true, true, false, false, false, false }, Enabled(attacks));
		Assert.True(Comes("HeavyBullet(Clone)"));
		Hit("L5Boss1", 60);
		Assert.Equal(new[] { false, false, false, true, true, true, false }, Enabled(attacks));
		Hit("L5Boss1", 70);
		Assert.Equal(new[] { false, false, false, false, false, true, true }, Enabled(attacks));
		Hit("L5Boss1", 70);
		Assert.Equal("Dead", boss.tag);
		Assert.All(attacks, a => Assert.False(a.enabled));
		Assert.NotNull(GameObject.Find("GoldCoin(Clone)"));
		Hit("L5Boss1", 10);
		AssertLevelOverOnce();
	}

	// L5Boss1: one hit from the first attacks to the last phase, or to death, stops them.
	[Theory]
	[InlineData(130, true)]
	[InlineData(200, false)]
	public void L5Boss1HitPastPhasesStopsTheirAttacks(int damage, bool lastPhase)
	{
		Assert.Equal(new[] { false, false, false, false, false, false, lastPhase }, AttacksAfterOneHit(11, "L5Boss1", 10, damage));
	}

	// Level 12: level05_Boss02 waits for the rig to come down on it; each group of guns opens when
	// the one before is down; a turret dies only below zero.
	[Fact]
	public void Level05Boss02OpensItsGroupsInTurnAndDies()
	{
		EnterBossLevel(12);
		DodgeAll();
		GameObject control = GameObject.FindWithTag("Control");
		Type("wait 10");
		Assert.Equal(20, control.transform.position.y);
		Assert.Equal("Enemy", GameObject.Find("War1Gun0").tag);
		Type("wait 1");
		Assert.True(Comes("HeavyBullet(Clone)"));

		Hit("War1Gun0", 200);
		Assert.Equal("Enemy", GameObject.Find("War1Gun0").tag);
		Hit("War1Gun0", 1);
		Hit("War1Gun1", 201);
		Type("wait 0.1");
		GameObject war2 = GameObject.Find("War2Gun");
		Assert.Equal("Enemy", war2.tag);
		Assert.True(war2.GetComponent<Attack>().enabled);
		Assert.Equal("Untagged", GameObject.Find("War3Gun").tag);

		Hit("War2Gun", 41);
		Type("wait 0.1");
		Assert.False(war2.GetComponent<Attack>().enabled);
		Assert.True(GameObject.Find("War3Gun").GetComponent<Attack>().enabled);
		Hit("War3Gun", 41);
		Type("wait 0.1");
		Assert.Equal("Enemy", GameObject.Find("War4Tower").tag);
		Hit("War4Tower", 101);
		AssertLevelOverOnce();
	}

	// Level 13: L5Boss3 wakes with the trigger, waits for the terrain to scroll, rises and opens
	// its blocks 3, 5 and 2 at a time; each block counts once; the player's bullets bring block 1
	// down from under it, 140 below the camera.
	[Fact]
	public void L5Boss3RisesWithTheTerrainOpensThreeGroupsAndDies()
	{
		EnterBossLevel(13);
		DodgeAll();
		GameObject boss = GameObject.Find("L5Boss3");
		Assert.False(boss.GetComponent<L5Boss3>().enabled);
		Type("wait 3");
		Assert.True(boss.GetComponent<L5Boss3>().enabled);
		Assert.Equal(-130, boss.transform.position.y);
		Type("wait 19");
		Assert.Equal(-42, boss.transform.position.y);
		Assert.True(GameObject.Find("CyclicTerrain").GetComponent<CyclicTerrainMove>().startMove);
		Assert.Equal("Enemy", GameObject.Find("Cube2").tag);
		Assert.True(Comes("HeavyBullet(Clone)"));

		Hit("Cube0", 60);
		Hit("Cube0", 60);
		FireUnder("Cube1", 4, 170);
		Hit("Cube3", 60);
		Assert.Equal("Untagged", GameObject.Find("Cube3").tag);
		Hit("Cube2", 60);
		Type("wait 0.1");
		Assert.Equal("Enemy", GameObject.Find("Cube3").tag);
		Assert.True(GameObject.Find("Cube7").GetComponent<Attack>().enabled);
		for (int i = 3; i < 8; i++)
			Hit("Cube" + i, 60);
		Type("wait 0.1");
		Assert.Equal("Enemy", GameObject.Find("Cube9").tag);
		Hit("Cube8", 60);
		Hit("Cube9", 60);
		AssertLevelOverOnce();
	}

	// Level 14: L6Boss1 wakes with the trigger, comes down the screen, eases to a stop and opens
	// blocks 1-2, 3-4, then 0, each phase with its attacks; the player's bullets bring block 1
	// down from under it.
	[Fact]
	public void L6Boss1OpensThreePhasesAndDies()
	{
		EnterBossLevel(14);
		DodgeAll();
		GameObject boss = GameObject.Find("L6Boss1");
		Attack[] attacks = boss.transform.GetComponents<Attack>();
		Type("wait 10");
		Assert.Equal("Enemy", GameObject.Find("Cube1").tag);
		Assert.Equal(new[] { true, true, true, false, false, false, false }, Enabled(attacks));
		Assert.True(Comes("HeavyBullet(Clone)"));

		FireUnder("Cube1", 4);
		Assert.Equal(new[] { false, true, true, false, false, false, false }, Enabled(attacks));
		Hit("Cube2", 80);
		Type("wait 0.1");
		Assert.Equal(new[] { false, false, false, true, true, true, false }, Enabled(attacks));
		Hit("Cube3", 80);
		Hit("Cube4", 80);
		Type("wait 0.1");
		Assert.Equal(new[] { false, false, false, false, false, true, true }, Enabled(attacks));
		Assert.Equal("Enemy", GameObject.Find("Cube0").tag);
		Hit("Cube0", 80);
		Assert.All(attacks, a => Assert.False(a.enabled));
		AssertLevelOverOnce();
	}

	// Level 15: level06_02Boss stops the rig over it, rises from under the ground to just below
	// the player and fights in two groups.
	[Fact]
	public void Level06_02BossRisesAndFightsInTwoGroups()
	{
		EnterBossLevel(15);
		DodgeAll();
		GameObject boss = GameObject.Find("level06_02Boss");
		Type("wait 15");
		Assert.Equal(0, GameObject.FindWithTag("Control").GetComponent<Control>().ForwardSpeed);
		Type("wait 14");
		Assert.Equal(65, boss.transform.position.y, 1);
		Assert.Equal("Enemy", GameObject.Find("War1Cube0").tag);
		Assert.Equal("Untagged", GameObject.Find("War2Cube0").tag);
		Assert.True(Comes("HeavyBullet(Clone)"));

		Hit("War1Cube0", 60);
		Hit("War1Cube1", 60);
		Type("wait 0.1");
		Assert.Equal("Enemy", GameObject.Find("War2Cube1").tag);
		Assert.True(GameObject.Find("War2Cube1").GetComponent<Attack>().enabled);
		Hit("War2Cube0", 80);
		Hit("War2Cube1", 80);
		AssertLevelOverOnce();
	}

	// Level 16: L6Boss3 stops the rig and opens five phases; block 8 joins the Enemy layer when it
	// is the last of its phase; its tanks come one at a time and its lightning runs to the end; the
	// player's bullets bring block 1 down from under it, past the next row; the level screen then
	// stays on this last level.
	[Fact]
	public void L6Boss3FightsFivePhasesWithTanksAndLightning()
	{
		EnterBossLevel(16);
		DodgeAll();
		Type("wait 15");
		Assert.Equal(0, GameObject.FindWithTag("Control").GetComponent<Control>().ForwardSpeed);
		Type("wait 2");
		Assert.Equal("Enemy", GameObject.Find("Cube3").tag);
		Type("wait 1");
		Assert.True(Comes("HeavyBullet(Clone)"));

		Hit("Cube0", 60);
		FireUnder("Cube1", 4, 140);
		Hit("Cube2", 60);
		Hit("Cube3", 60);
		Type("wait 2.1");
		Hit("Cube4", 60);
		Hit("Cube5", 60);
		Assert.Null(GameObject.Find("Armour0"));
		Type("wait 2.1");
		GameObject last = GameObject.Find("Cube8");
		Assert.Equal(0, last.layer);
		Hit("Cube6", 60);
		Hit("Cube7", 60);
		Assert.Equal(LayerMask.NameToLayer("Enemy"), last.layer);
		Hit("Cube8", 60);
		Type("wait 4.1");
		Assert.Null(GameObject.Find("Armour2"));
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Linghting").Length);
		Assert.NotNull(GameObject.Find("BossTank0"));
		Assert.Null(GameObject.Find("BossTank1"));

		Hit("Cube9", 60);
		Type("wait 2.1");
		Assert.Equal("Enemy", GameObject.Find("Cube10").tag);
		Hit("Cube10", 60);
		Type("wait 0.1");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Linghting"));
		Assert.NotNull(GameObject.Find("GoldCoin(Clone)"));
		Assert.Equal(GameState.Running, Master.gameState);
		Type("wait 5");
		AssertLevelOverOnce();

		// The last level's next is no level: the level screen stays on it.
		Type("wait 10", "LevelCompleteUI PlayButtonClick");
		Assert.True(Shown(Scene.UI.ChooseLevelUI));
		Assert.Equal(16, UIManager._levelIndex);
		Assert.Empty(Engine.Errors);
	}
}
