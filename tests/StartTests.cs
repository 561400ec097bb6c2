using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	// J1: the menu comes up with a new player; sound, help, about (the back key closes them) and exit.
	[Fact]
	public void MainMenuKeepsSoundOpensHelpAndAboutAndExitSaves()
	{
		StartGame();
		Assert.Equal(UIState.MainMenu, UIManager.UIStated);
		Assert.True(Shown(Scene.UI.MainMenuUI));
		Assert.Equal(Save.newPlayerMoney, PlaneMaster.Money);

		Type("MainMenuUI VolumeSwitch");
		Engine.Clear();
		StartGame();
		Assert.False(UIManager.volumeSwitch);

		Type("MainMenuUI OnHelp");
		Assert.True(Shown(Scene.UI.HelpUI));
		Type("key Escape", "MainMenuUI ShowAbout");
		Assert.False(Shown(Scene.UI.HelpUI));
		Assert.True(Shown(Scene.UI.AboutUI));
		Type("key Escape");
		Assert.True(Shown(Scene.UI.MainMenuUI));
		Assert.False(Engine.QuitRequested);

		Type("NGUIManager DisplaGameExitUI", "GameExitUI OnCancel");
		Assert.False(Shown(Scene.UI.GameExitUI));
		Type("MainMenuUI ExitGame");
		Assert.True(Engine.QuitRequested);
		Assert.Equal(1, PlayerPrefs.GetInt("isSave"));
		Assert.Empty(Engine.Errors);
	}

	// The plain main menu is the state that the back key exits from (UIState.none) and that the
	// shop's Back returns to (UIState.Null) when a promotion opened the shop from the menu.
	[Fact]
	public void FromThePlainMenuTheShopsBackReturnsAndTheBackKeyExits()
	{
		StartGame();
		com.unity3d.player.UnityPlayer.UnitySendMessage("JavaInterface", "StartPromotActivity", "{\"status\":1,\"data\":{\"type\":5}}");
		Engine.Step(Program.Frame);
		Assert.True(Shown(Scene.UI.ShopUI));
		Type("ShopUI BackButtonClick");
		Assert.True(Shown(Scene.UI.MainMenuUI));
		Assert.Equal(UIState.MainMenu, UIManager.UIStated);
		Assert.Equal(GameState.Ready, Master.gameState);
		Assert.False(Engine.QuitRequested);
		Type("key Escape");
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Engine.Errors);
	}

	// J2: new game with its confirm dialog, continue from the save, and back to the menu.
	[Fact]
	public void NewGameContinueAndBackToTheMenu()
	{
		StartGame();
		Type("NGUIManager DisplayConfirmNewUI", "NGUIManager CancelNewGame");
		Assert.False(Shown(Scene.UI.ConfirmNewUI));
		Type("NGUIManager DisplayConfirmNewUI", "NGUIManager SureNewGame");
		Assert.Equal(UIState.SelectLevel, UIManager.UIStated);
		Assert.True(Shown(Scene.UI.ChooseLevelUI));
		Type("ChooseLevelUI OnCancel", "MainMenuUI ContinueGame", "wait 1");
		Assert.True(Shown(Scene.UI.LoadingLevelUI));
		Assert.Equal(1, Application.loadedLevel);

		Type("LoadingLevelUI EnterGame", "wait 1");
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.NotNull(GameObject.FindWithTag("Player"));
		PlaneMaster.Money = 3456;
		Type("NGUIManager DisplayConfirmMainMenu", "ConfirmMainMenu OnSure", "wait 1");
		Assert.Equal(UIState.MainMenu, UIManager.UIStated);
		Assert.Equal(Scene.SceneNames.Length - 1, Application.loadedLevel);
		Assert.Equal(3456, PlayerPrefs.GetInt("money"));
		Assert.Empty(Engine.Errors);
	}

	// The prompt is the player's hand: a locked level's Play, an unowned plane's Play and enhance,
	// and the objects outside the UI take no typed line.
	[Fact]
	public void TypedLinesTapOnlyShownEnabledUI()
	{
		StartGame();
		Type("NGUIManager SureNewGame", "ChooseLevelUI nextLevel", "ChooseLevelUI nextLevel");
		Assert.NotNull(Program.Do("ChooseLevelUI PlayButtonClick"));
		Assert.True(Shown(Scene.UI.ChooseLevelUI));
		Type("ChooseLevelUI preLevel", "ChooseLevelUI preLevel", "ChooseLevelUI PlayButtonClick", "ChoosePlaneUI nextPlane");
		Assert.NotNull(Program.Do("ChoosePlaneUI PlayButtonClick"));
		Assert.NotNull(Program.Do("ChoosePlaneUI OnEnhance"));
		Assert.True(Shown(Scene.UI.ChoosePlaneUI));

		Assert.NotNull(Program.Do("Manager AddGoldCoin 100000"));
		Assert.NotNull(Program.Do("JavaInterface AddItem {\"status\":1,\"data\":[{\"type\":4,\"count\":1}]}"));
		Assert.Equal(2000, PlaneMaster.Money);
		Assert.Equal(new[] { 1, 0, 0, 0 }, PlaneMaster.UNPlaneBuy);
		Assert.Equal(1, UIManager._levelIndex);
	}
}
