/*
 * Tests the prize-challenge activity rooms through scripted input. The constructor starts a game
 * and opens the room list. Each test then clicks rooms and dialogs and checks the screens shown,
 * the coins, the team and mode flags on PlaneMaster, the scores sent through SingleAPI, and the
 * team board.
 */
using com.aldenia.PaymentSdkV2;
using com.joymeng.gamecenter.sdk.offline.api;
using UnityEngine;
using Xunit;

public class ActivityTests : GameTest
{
	/// <summary>
	/// The tests append a room number after the #, as in Rooms + "3 OnClick" for the third room.
	/// </summary>
	const string Rooms = "roomsParent/ActivityRoom(Clone)#";

	public ActivityTests()
	{
		StartGame();
		Type("MainMenuUI OnPrizeChallenge", "NewActiveGameUI OnSure", "wait 1");
	}

	/// <summary>
	/// Gives null while the dialog is hidden, so a missing message fails the assertion rather than
	/// matching stale label text.
	/// </summary>
	static string Dialog()
	{
		return Shown(Scene.UI.SingleDialogUI) ? Scene.UI.SingleDialogUI.GetComponent<SingleDialog>().label.text : null;
	}

	// J18: the server's rooms, joining a team on the SDK's team page (which the team board opens
	// for a player without a ranked team), the team room, the activity's score result, which ranks
	// on no board but its room's, and the team leaderboard that it scores.
	[Fact]
	public void JoinTheTeamRoomUploadAndSeeTheTeamBoard()
	{
		// With the level requirement met but no team yet, the team board's StartInfinityLevel here
		// ends on the main menu; at the end of this test the same step reaches plane choice.
		UIManager.levelLockIndex = 5;
		Type("NGUIManager DisplayTeamLeaderboardUI", "wait 1", "TeamLeadboardUI StartInfinityLevel");
		Assert.True(Shown(Scene.UI.MainMenuUI));
		Type("MainMenuUI OnPrizeChallenge", "NewActiveGameUI OnSure", "wait 1");
		ActivityRooms rooms = Scene.UI.ActivityRoomsUI.GetComponent<ActivityRooms>();
		Assert.Equal(4, rooms.RoomsInfo.Length);
		Assert.Equal(300, rooms.RoomsInfo[2].money);

		// Room 3's fee is RoomsInfo[2].money, 300, so the starting 2000 coins become 1700.
		Type(Rooms + "3 OnClick");
		Assert.True(Shown(Scene.UI.ChoosePlaneUI));
		Assert.Equal(1700, PlaneMaster.Money);
		Assert.Equal(1, PlaneMaster.tearmId);
		Assert.True(PlaneMaster.isInActivity);

		// The score sent is the first in SingleAPI.Scores and carries type 3.
		PlaneMaster.TotalScores = 640;
		Type("NGUIManager DisplayUploadScoreUI");
		Assert.True(Shown(Scene.UI.UploadActivityScoreResultUI));
		Assert.Equal("640", Scene.UI.UploadActivityScoreResultUI.GetComponent<UploadActivityScoreResult>().score.text);
		Assert.Equal(3, SingleAPI.Scores[0].Type);

		Type("UploadActivityScoreResultUI Replay", "wait 1", "ActivityRoomsUI OnInfinityInfo", "wait 1");
		// The activity score is not ranked on the endless-level board, so its first row stays
		// inactive.
		Assert.False(Scene.UI.InfinityLevelUI.GetComponent<InfinityLevel>().itemGrid.FindChild("Item1").gameObject.active);
		Type("key Escape", "NGUIManager DisplayTeamLeaderboardUI", "wait 1");
		Transform grid = Scene.UI.TeamLeadboardUI.GetComponent<TeamLeaderboard>().itemGrid;
		Assert.Equal("640", grid.FindChild("Item1/Score").GetComponent<UILabel>().text);
		Assert.Equal("本周积分未上传", grid.FindChild("Item2/Tip").GetComponent<UILabel>().text);
		Assert.False(grid.FindChild("Item4").gameObject.active);
		Assert.Equal(1, InfinityLevel.myTeamRank);
		Type("TeamLeadboardUI StartInfinityLevel");
		Assert.True(Shown(Scene.UI.ChoosePlaneUI));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ARoomThePlayerCannotAffordIsRefused()
	{
		// With 50 coins the 200 fee is refused, and the top-up records one charge request. Money
		// stays at 50 and the game does not start.
		PlaneMaster.Money = 50;
		Type(Rooms + "2 OnClick");
		Assert.Equal("当前金币：[ffff00]50[-]\n报名费：[ffff00]200", Scene.UI.ChargeCoinUI.GetComponent<ChargeCoinUI>().content.text);
		Type("ChargeCoinUI OnSure", "wait 1");
		Assert.Equal(new[] { 4 }, PaymentJoy.Charges);
		Assert.Equal(50, PlaneMaster.Money);
		Assert.Equal(GameState.Ready, Master.gameState);

		// Room 1 does nothing at 50 coins, but takes its fee at 150: 150 − 100 leaves 50.
		Type(Rooms + "1 OnClick", "wait 1");
		Assert.True(Shown(Scene.UI.ActivityRoomsUI));
		Assert.Equal(50, PlaneMaster.Money);
		PlaneMaster.Money = 150;
		Type(Rooms + "1 OnClick", "wait 1");
		Assert.True(Shown(Scene.UI.ChoosePlaneUI));
		Assert.Equal(50, PlaneMaster.Money);
		Assert.True(PlaneMaster.isInfinity);

		// Backed out to the menu, a new game plays level 1, not the endless level.
		Type("ChoosePlaneUI BackButtonClick", "key Escape", "NGUIManager DisplayConfirmNewUI", "NGUIManager SureNewGame",
			"ChooseLevelUI PlayButtonClick", "ChoosePlaneUI PlayButtonClick", "wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(PlaneMaster.isInfinity);
	}

	// JoinActivity checks coins, then levels, then the team; a closed room only says so.
	[Fact]
	public void RoomsAskForLevelsATeamAndAnOpenDoor()
	{
		Type(Rooms + "4 OnClick");
		Assert.Equal("活动暂未开放!", Dialog());
		Type("SingleDialogUI OnClose", Rooms + "2 OnClick");
		Assert.Equal("你尚未完成关卡3，不能参加此活动。请在关卡模式中完成，现在前往？", Scene.UI.GotoLevelModeUI.GetComponent<GotoLevelMode>().info.text);
		Type("GotoLevelModeUI OnCancel");

		UIManager.levelLockIndex = 5;
		Type(Rooms + "3 OnClick");
		Assert.Equal("你尚未加入任何战团!请返回主界面点击美女战团,加入你喜欢的团队.", Dialog());
		// Offline, room 3 shows the network tip, which is gone after 1.5 s, and no fee is taken.
		SingleAPI.Offline = true;
		Type("SingleDialogUI OnClose", Rooms + "3 OnClick");
		Assert.Equal("网络连接失败！\n请检查设备网络连接！", Scene.UI.NetConnetingUI.GetComponent<NetConneting>().tips.text);
		Type("wait 1.5");
		Assert.False(Shown(Scene.UI.NetConnetingUI));
		Assert.Equal(2000, PlaneMaster.Money);

		// At level index 1, room 2 again asks for level 3. Accepting goes to level selection and
		// leaves endless mode off.
		UIManager.levelLockIndex = 1;
		Type(Rooms + "2 OnClick", "GotoLevelModeUI OnSure");
		Assert.True(Shown(Scene.UI.ChooseLevelUI));
		Assert.False(Shown(Scene.UI.ActivityRoomsUI));
		Assert.False(PlaneMaster.isInfinity);
		Assert.Empty(Engine.Errors);
	}
}
