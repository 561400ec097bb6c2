/*
 * Round-trips player data through Save and PlayerPrefs: a test sets the statics, saves, overwrites
 * them and loads them back, or types Continue to see which level index comes back.
 */
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
	public SaveTests()
	{
		StartGame();
	}

	[Fact]
	public void PlayerDataComesBackFromPlayerPrefs()
	{
		PlaneMaster.Money = 4321;
		PlaneMaster.Life = 2;
		PlaneMaster.SkillShieldNum = 7;
		PlaneMaster.SkillShield = 3;
		PlaneMaster._attribute[1].POW = 4;
		UIManager._levelIndex = 5;
		Save.savePlayerDate();

		PlaneMaster.Money = 0;
		PlaneMaster.Life = 0;
		PlaneMaster.skillShieldNumReg = MD5Code.Encode("0");
		PlaneMaster.SkillShield = 0;
		PlaneMaster._attribute[1].POW = 0;
		UIManager._levelIndex = 1;
		Save.getPlayerDate();

		Assert.Equal(4321, PlaneMaster.Money);
		Assert.Equal(2, PlaneMaster.Life);
		Assert.Equal(7, PlaneMaster.SkillShieldNum);
		Assert.Equal(3, PlaneMaster.SkillShield);
		Assert.Equal(4, PlaneMaster._attribute[1].POW);
		Assert.Equal(5, UIManager._levelIndex);
	}

	[Fact]
	public void LevelStarsKeepTheBestAndScoresKeepTheTopNine()
	{
		// A lower star count for the same level does not replace 4, and level 3 is stored at index
		// 2.
		Save.setLevelStar(3, 4);
		Save.setLevelStar(3, 2);
		PlaneMaster.TotalScores = 500;
		Save.setIntegral();
		PlaneMaster.TotalScores = 900;
		Save.setIntegral();
		Save.getPlayerDate();

		Assert.Equal(4, Save.levelStar[2]);
		// Scores are kept highest first: 900 at index 0 and 500 at index 1.
		Assert.Equal(900, Save.integral[0]);
		Assert.Equal(500, Save.integral[1]);
	}

	/// <summary>
	/// Level 16 is kept when lostLevelLuck is 1 and falls back to 1 when it is 0. Level 2 is kept
	/// on version 9 and falls back to 1 on version 8.
	/// </summary>
	[Theory]
	[InlineData(16, 0, 9, 1)]
	[InlineData(16, 1, 9, 16)]
	[InlineData(2, 1, 8, 1)]
	[InlineData(2, 1, 9, 2)]
	public void ContinuePullsTheLevelBack(int saved, int lostLevelLuck, int version, int loaded)
	{
		UIManager._levelIndex = saved;
		Save.savePlayerDate();
		PlaneMaster.lostLevelLuck = lostLevelLuck;
		Master.GameVersion = version;

		Type("MainMenuUI ContinueGame");

		Assert.Equal(loaded, UIManager._levelIndex);
		// Set back to 1 because GameTest's constructor does not reset lostLevelLuck.
		PlaneMaster.lostLevelLuck = 1;
	}
}
