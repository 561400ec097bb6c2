using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void NewPlayerGetsTheStartingPurseLivesAndFullHealth()
	{
		Engine.BuildScene(() => {
			GameObject manager = new GameObject("Manager");
			manager.tag = "Manager";
			manager.AddComponent<Master>();
			manager.AddComponent<PlaneMaster>();
			manager.AddComponent<UIManager>();
		});
		Engine.Step(0.05f);

		Save.getPlayerDate();
		PlaneMaster.NewPlayerData();

		Assert.Equal(Save.newPlayerMoney, PlaneMaster.Money);
		Assert.Equal(PlaneMaster.MaxLift, PlaneMaster.Life);
		Assert.Equal(PlaneMaster.MAXHEALTH, PlaneMaster.Health);
		Assert.Same(UIManager.self, GameObject.FindWithTag("Manager").GetComponent<UIManager>());
		Assert.Empty(Engine.Errors);
	}

	// J1: the menu comes up with a new player; sound, help, about and exit.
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
		Type("NGUIManager HideHelp", "MainMenuUI ShowAbout");
		Assert.False(Shown(Scene.UI.HelpUI));
		Assert.True(Shown(Scene.UI.AboutUI));
		Type("NGUIManager HideAbout");
		Assert.True(Shown(Scene.UI.MainMenuUI));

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
}
