using com.aldenia.PaymentSdkV2;
using UnityEngine;
using Xunit;

public class EndTests : GameTest
{
	public EndTests()
	{
		EnterLevelOne();
		Type("wait 13");
	}

	void LoseTheLastLife()
	{
		PlaneMaster.Life = 1;
		PlaneMaster.Miss = -1;
		PlaneMaster.ApplyDamage(500);
		Type("wait 2");
	}

	// J14: the level's end shows the result, its stars (17% of the enemies destroyed a star) and
	// the award that five stars earn, and opens the next level.
	[Theory]
	[InlineData(18, 5, 100)]
	[InlineData(10, 2, 0)]
	public void LevelOneEndsWithItsStarsAndAwardAndOpensLevelTwo(int destroyed, int stars, int award)
	{
		UIManager.levelEnemyNum = 20;
		UIManager.destroyEnemyNum = destroyed;
		Type("wait 30");
		Assert.Equal(GameState.LevelOver, Master.gameState);
		Assert.True(Shown(Scene.UI.LevelCompleteUI));
		Type("wait 10");
		LevelCompleteUI result = Scene.UI.LevelCompleteUI.GetComponent<LevelCompleteUI>();
		Assert.Equal(destroyed.ToString(), result.destroyEnemy.text);
		Assert.Equal(stars, Save.levelStar[0]);

		int money = PlaneMaster.Money;
		Type("LevelCompleteUI OnGetAward", "LevelCompleteUI OnGetAward");
		Assert.Equal(money + award, PlaneMaster.Money);
		Type("LevelCompleteUI PlayButtonClick");
		Assert.True(Shown(Scene.UI.ChooseLevelUI));
		Assert.Equal(2, UIManager._levelIndex);
		Assert.Equal(2, PlayerPrefs.GetInt("levelLockIndex"));
		Assert.Equal(award > 0 ? 1 : 0, PlayerPrefs.GetInt("levelAward0"));
		Assert.Empty(Engine.Errors);
	}

	// The kill counts belong to one level: left through the pause menu and entered again, the level
	// counts its enemies from nothing.
	[Fact]
	public void KillCountsStartAgainWithEachLevel()
	{
		Assert.True(UIManager.levelEnemyNum > 0);
		Type("NGUIManager GamePause", "GamePauseUI OnSure", "wait 1", "MainMenuUI ContinueGame", "wait 1");
		Assert.Equal(0, UIManager.levelEnemyNum);
		Assert.Equal(0, UIManager.destroyEnemyNum);
		Type("LoadingLevelUI EnterGame", "wait 6");
		Assert.Equal(4, UIManager.levelEnemyNum);
		Assert.Empty(Engine.Errors);
	}

	// J15: the last life lost, the revive is offered for payment; unpaid, the mission fails.
	[Fact]
	public void AnUnpaidReviveEndsInMissionFailed()
	{
		LoseTheLastLife();
		Assert.Contains(10, PaymentJoy.Charges);
		Assert.Equal(GameState.GameOver, Master.gameState);
		Assert.True(Shown(Scene.UI.MissionFailedUI));
		Assert.Equal(Scene.SceneNames.Length - 1, Application.loadedLevel);
		Type("MissionFailedUI OnMainMenu");
		Assert.True(Shown(Scene.UI.MainMenuUI));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void APaidReviveGivesTwoLivesAndANewPlane()
	{
		PaymentJoy.SetAnswerForTest(PaymentResultCode.PAYMENT_SUCCESS);
		LoseTheLastLife();
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.Equal(2, PlaneMaster.Life);
		Assert.Equal(PlaneState.PlaneIntoScreen, PlaneMaster.planeState);
		Assert.NotNull(GameObject.FindWithTag("Player"));
	}

	[Fact]
	public void VersionEightAsksFirstAndVersionThreeWantsActivation()
	{
		Master.GameVersion = 8;
		LoseTheLastLife();
		Assert.True(Shown(Scene.UI.NewConfirmReviveUI));
		Assert.Empty(PaymentJoy.Charges);
		Type("NewConfirmReviveUI OnCancel");
		Assert.True(Shown(Scene.UI.MissionFailedUI));

		Master.GameVersion = 3;
		NGUIManager.self.DisplayBuyPlayLife();
		Assert.True(Shown(Scene.UI.PayActiveGameUI));
	}
}
