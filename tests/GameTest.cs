using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, an empty PlayerPrefs folder and the game's statics as a
/// fresh process has them.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly string LevelServerUrl = LevelAssetManager.ServerUrl;
	// Where the community stand-in's server listens and the example points the game's community pages:
	// one address for the whole run, as that server starts once.
	static readonly string CommunityUrl = "http://127.0.0.1:" + FreePort() + "/";

	protected static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	protected GameTest()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(prefs);
		Environment.SetEnvironmentVariable("UNITY_PREFS_DIR", prefs);
		Environment.SetEnvironmentVariable("COMMUNITY_SERVER_URL", CommunityUrl);
		Engine.Log = s => { };
		Engine.Clear();
		Engine.Seed(1);
		Master.gameState = GameState.Ready;
		Master.GameVersion = 9;
		UIManager.UIStated = UIState.MainMenu;
		UIManager.levelEnemyNum = UIManager.destroyEnemyNum = 0;
		NGUIManager.startInfinity = false;
		NGUIManager.PreUIState = UIState.MainMenu;
		PlaneMaster.isInfinity = PlaneMaster.isInActivity = false;
		PlaneMaster.planeState = PlaneState.PlaneNull;
		PlaneMaster.Index = 0;
		PlaneSkill.coolDown = 0;
		PlaneMaster.realPowerLevel = 0;
		ChooseLevelPanel.curLevel = 1;
		TextureManager.textureUrlVector = TextureManager.textureVector = null;
		ShopUI.curPage = 1;
		Environment.SetEnvironmentVariable("LEVEL_ASSET_SERVER_URL", null);
		LevelAssetManager.ServerUrl = LevelServerUrl;
		InfinityLevel.myTeamRank = 0;
		ActivityRooms.CurRoomInfo = null;
		PlaneMaster.tearmId = 0;
		PaymentManager.ActiveId = 0;
		LotteryManager.isInit = false;
		AccountManager.myNameStr = string.Empty;
		com.aldenia.PaymentSdkV2.PaymentJoy.ResetForTest();
		com.joymeng.gamecenter.sdk.offline.api.SingleAPI.ResetForTest();
	}

	/// <summary>
	/// Starts the game as the example does and runs its first second.
	/// </summary>
	protected void StartGame()
	{
		Scene.Start();
		Engine.Run(1f, Program.Frame);
	}

	/// <summary>
	/// A new game into level 1 with the first plane, as a player types it.
	/// </summary>
	protected void EnterLevelOne()
	{
		StartGame();
		Type("NGUIManager SureNewGame", "ChooseLevelUI PlayButtonClick", "ChoosePlaneUI PlayButtonClick", "wait 1", "LoadingLevelUI EnterGame");
	}

	/// <summary>
	/// A saved player who has opened that level (the save's levelLockIndex) starts a new game and
	/// turns the level screen to it; level 2 is bought first (a paid answer that only a test sets),
	/// and levels after the first pass the shop.
	/// </summary>
	protected void EnterLevel(int level)
	{
		PlayerPrefs.SetInt("levelLockIndex", level);
		StartGame();
		Type("NGUIManager DisplayConfirmNewUI", "NGUIManager SureNewGame");
		for (int i = 1; i < level; i++)
			Type("ChooseLevelUI nextLevel");
		if (level == PlaneMaster.NeedBuyLevel)
		{
			com.aldenia.PaymentSdkV2.PaymentJoy.SetAnswerForTest(PaymentResultCode.PAYMENT_SUCCESS);
			Type("ChooseLevelUI PlayButtonClick", "wait 1");
			com.aldenia.PaymentSdkV2.PaymentJoy.ResetForTest();
		}
		Type("ChooseLevelUI PlayButtonClick", "ChoosePlaneUI PlayButtonClick", "wait 1", "LoadingLevelUI EnterGame");
		if (level > 1)
			Type("ShopUI BackButtonClick");
		Assert.Equal(GameState.Running, Master.gameState);
	}

	/// <summary>
	/// The player holds fire (the game's own NULL power type), so that only the damage a test
	/// sends kills.
	/// </summary>
	protected static void HoldFire()
	{
		PlaneMaster.powerType = PowerType.NULL;
	}

	/// <summary>
	/// Types the lines into the example's prompt.
	/// </summary>
	protected void Type(params string[] lines)
	{
		foreach (string line in lines)
			Assert.Null(Program.Do(line));
	}

	/// <summary>
	/// A hit on that object, as the game's bullets deliver one; one frame then runs.
	/// </summary>
	protected static void Hit(string name, int damage)
	{
		Scene.Find(name).SendMessage("ApplyDamage", damage);
		Engine.Step(Program.Frame);
	}

	/// <summary>
	/// What the community SDK sends the game, as the SDK sends it; one frame then runs.
	/// </summary>
	protected static void SdkSends(string method, string message)
	{
		com.unity3d.player.UnityPlayer.UnitySendMessage(com.joymeng.gamecenter.sdk.offline.api.SingleAPI.Receiver, method, message);
		Engine.Step(Program.Frame);
	}

	protected static bool Shown(GameObject panel)
	{
		return panel.active;
	}

	public void Dispose()
	{
		Engine.Clear();
	}
}
