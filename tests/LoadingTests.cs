/*
 * Drives the level-loading screen by typed commands: a level is picked, the panel fills its bar
 * and shows OK, and EnterGame leads to the shop, straight into the run, or back to level select.
 * The version-six test serves bundles from a local HttpListener named by LEVEL_ASSET_SERVER_URL,
 * which GameTest's constructor clears for each test.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using com.aldenia.PaymentSdkV2;

public class LoadingTests : GameTest
{
	/// <summary>
	/// Read again on each access, so it shows the panel as it stands after each typed command.
	/// </summary>
	LoadinglevelUI Loading { get { return Scene.UI.LoadingLevelUI.GetComponent<LoadinglevelUI>(); } }

	// The download runs in real time while frames run at once: waits until OK shows.
	void WaitForOk()
	{
		// At most 200 rounds, about 2 s of real sleep and 20 s of game time; if OK never shows,
		// the asserts that follow fail instead of the test hanging.
		for (int i = 0; i < 200 && !Loading.okBtn.gameObject.active; i++)
		{
			// The sleep gives the download thread real time, and the wait then runs frames so the
			// game sees its progress.
			Thread.Sleep(10);
			Type("wait 0.1");
		}
	}

	// J5: level 3 loads by index, the bar fills and OK shows; skills are offered for pay; OK goes to the shop first.
	[Fact]
	public void LoadingFillsTheBarAndEntersThroughTheShop()
	{
		PlayerPrefs.SetInt("levelLockIndex", 3);
		StartGame();
		// With levelLockIndex at 3, two nextLevel steps move the level screen from 1 to 3.
		Type("MainMenuUI StartGame", "ChooseLevelUI nextLevel", "ChooseLevelUI nextLevel", "ChooseLevelUI PlayButtonClick", "ChoosePlaneUI PlayButtonClick", "wait 1");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1f, Loading.loadingBar.sliderValue);
		Assert.True(Loading.okBtn.gameObject.active);

		Type("LoadingLevelUI BuySkill2", "wait 1");
		Assert.Equal(new[] { 6 }, PaymentJoy.Charges);
		Assert.Equal(Save.newPlayerSkillNum, PlaneMaster.SkillFissionNum);

		Type("LoadingLevelUI EnterGame");
		Assert.True(Shown(Scene.UI.ShopUI));
		Assert.Equal(GameState.Pause, Master.gameState);
		Assert.Same(GameObject.Find("Control").transform, PlaneMaster.Player.transform.parent);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Level 1 loads scene 1 and endless level 5 loads scene 17; both skip the shop.
	/// </summary>
	[Theory]
	[InlineData(1, false, 1)]
	[InlineData(5, true, 17)]
	public void LevelOneAndEndlessModeGoStraightToTheRun(int level, bool endless, int scene)
	{
		StartGame();
		UIManager._levelIndex = level;
		NGUIManager.startInfinity = PlaneMaster.isInfinity = endless;
		Type("NGUIManager DisplayLoadingLevelUI", "wait 1");
		Assert.Equal(scene, Application.loadedLevel);
		Assert.True(Loading.okBtn.gameObject.active);

		Type("LoadingLevelUI EnterGame");
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.True(Shown(Scene.UI.GameRunUI));
		Assert.Equal(PlaneMaster.MaxLift, PlaneMaster.Life);
		Assert.NotNull(PlaneMaster.Player);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void VersionSixDownloadsTheLevelOrSendsBackToLevelSelect()
	{
		// Only Level03_01.unity3d gets a 200 and any other path a 404, so the first try, at level
		// 4, fails and the second, at level 5, loads.
		int port = FreePort();
		HttpListener server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/levels/");
		server.Start();
		Task.Run(() => {
			while (server.IsListening)
			{
				HttpListenerContext c;
				// GetContext throws once server.Close runs in the finally block, which ends this
				// loop.
				try { c = server.GetContext(); } catch (Exception) { return; }
				c.Response.StatusCode = c.Request.Url.AbsolutePath == "/levels/Level03_01.unity3d" ? 200 : 404;
				c.Response.OutputStream.Write(new byte[] { 1, 2, 3 });
				c.Response.Close();
			}
		});
		try
		{
			Environment.SetEnvironmentVariable("LEVEL_ASSET_SERVER_URL", "http://127.0.0.1:" + port + "/levels/");
			Master.GameVersion = 6;
			PlayerPrefs.SetInt("levelLockIndex", 5);
			StartGame();
			Type("MainMenuUI StartGame", "ChooseLevelUI nextLevel", "ChooseLevelUI nextLevel", "ChooseLevelUI nextLevel",
				"ChooseLevelUI PlayButtonClick", "ChoosePlaneUI PlayButtonClick");
			WaitForOk();
			Assert.Equal("返回", Loading.okBtnLable.text);
			// After the 404 no level scene is loaded, and OK carries the label that leads back to
			// level select.
			Assert.Equal(0, Application.loadedLevel);
			Type("LoadingLevelUI EnterGame");
			Assert.Equal(UIState.SelectLevel, UIManager.UIStated);
			Assert.True(Shown(Scene.UI.ChooseLevelUI));

			Type("ChooseLevelUI nextLevel", "ChooseLevelUI PlayButtonClick", "ChoosePlaneUI PlayButtonClick");
			WaitForOk();
			Assert.Equal(5, Application.loadedLevel);
			Assert.Equal(1f, Loading.loadingBar.sliderValue);
			Assert.Equal("出击", Loading.okBtnLable.text);
			Type("LoadingLevelUI EnterGame");
			Assert.True(Shown(Scene.UI.ShopUI));
			Assert.NotNull(PlaneMaster.Player);
			Assert.Empty(Engine.Errors);
		}
		finally
		{
			server.Close();
		}
	}
}
