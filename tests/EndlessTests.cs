using com.joymeng.gamecenter.sdk.offline.api;
using UnityEngine;
using Xunit;

public class EndlessTests : GameTest
{
	public EndlessTests()
	{
		StartGame();
	}

	// J17 (the screens run from the menus): the local leaderboard, the score upload with its result
	// and its award icons from this machine, then the endless screen with the server's ranks (the
	// player once, with his best) and the payout countdown, on to plane choice.
	[Fact]
	public void UploadShowsTheResultAndTheEndlessScreenRanksIt()
	{
		PlaneMaster.TotalScores = 900;
		Save.setIntegral();
		Type("NGUIManager DisplayLeaderBoardUI");
		Assert.Equal("900", Scene.UI.LeaderBoardUI.GetComponent<LeaderBoardUI>().scoreLabels[0].text);
		Type("LeaderBoardUI BackButtonClick");
		Assert.True(Shown(Scene.UI.MainMenuUI));

		PlaneMaster.TotalScores = 1500;
		Type("NGUIManager DisplayUploadScoreUI");
		UploadScoreResult result = Scene.UI.UploadResultUI.GetComponent<UploadScoreResult>();
		Assert.True(Shown(Scene.UI.UploadResultUI));
		Assert.Equal("1", result.rank.text);
		Assert.True(result.animSprite.animation.isPlaying);
		Assert.Equal(1500, PlayerPrefs.GetInt("InfinityHighScores"));
		Assert.Equal(1500, SingleAPI.Scores[0].Score);
		Type("wait 1");
		Assert.Equal("award1", result.awardList.FindChild("item1").renderer.material.mainTexture.name);

		PlaneMaster.TotalScores = 900;
		Type("UploadResultUI Replay", "wait 1", "NGUIManager DisplayUploadScoreUI");
		Assert.Equal("1500", result.highScore.text);
		Type("UploadResultUI Replay", "wait 1", "ActivityRoomsUI OnInfinityInfo", "wait 1");
		InfinityLevel endless = Scene.UI.InfinityLevelUI.GetComponent<InfinityLevel>();
		Transform first = endless.itemGrid.FindChild("Item1");
		Assert.Equal("1500", first.FindChild("Score").GetComponent<UILabel>().text);
		Assert.Equal(SingleAPI.Nickname, first.FindChild("name").GetComponent<TextMesh>().text);
		Assert.False(endless.itemGrid.FindChild("Item2").gameObject.active);
		Assert.False(Shown(Scene.UI.NetConnetingUI));
		string countdown = endless.info.text;
		Type("wait 61");
		Assert.StartsWith("奖品发放倒计时：", endless.info.text);
		Assert.NotEqual(countdown, endless.info.text);

		Type("InfinityLevelUI StartInfinityLevel");
		Assert.True(Shown(Scene.UI.ChoosePlaneUI));
		Assert.True(NGUIManager.startInfinity);
		Assert.Empty(Engine.Errors);
	}

	// A room icon that failed to load is fetched again when the rooms are shown next.
	[Fact]
	public void ARoomIconThatFailedLoadsOnTheNextVisit()
	{
		Type("MainMenuUI OnPrizeChallenge", "NewActiveGameUI OnSure");
		SingleAPI.Offline = true;
		Type("wait 1", "key Escape");
		SingleAPI.Offline = false;
		Type("MainMenuUI OnPrizeChallenge", "NewActiveGameUI OnSure", "wait 1");
		GameObject room = Scene.UI.ActivityRoomsUI.GetComponent<ActivityRooms>().Rooms[0];
		Assert.Equal("room1", room.transform.FindChild("Icon").renderer.material.mainTexture.name);
	}

	[Fact]
	public void OnlyAScoreAboveTheBestIsANewRecord()
	{
		PlaneMaster.TotalScores = 1500;
		Type("NGUIManager DisplayUploadScoreUI", "UploadResultUI Cancel");
		Assert.True(InfinityLevel.NewRecord);

		PlaneMaster.TotalScores = 1500;
		Type("NGUIManager DisplayUploadScoreUI");
		Assert.False(InfinityLevel.NewRecord);
		Assert.Equal(1500, PlaneMaster.InfinityHighScores);
		Assert.Equal(2, SingleAPI.Scores.Count);
	}

	[Fact]
	public void AFailedUploadOffersARetry()
	{
		SingleAPI.Offline = true;
		PlaneMaster.TotalScores = 800;
		Type("NGUIManager DisplayUploadScoreUI", "wait 1");
		UploadScoreUI upload = Scene.UI.UploadScoreUI.GetComponent<UploadScoreUI>();
		Assert.Equal("上传积分失败,请检查网络连接后重新上传!", upload.info.text);
		Assert.True(upload.uploadBtn.gameObject.active);
		Assert.Empty(SingleAPI.Scores);

		SingleAPI.Offline = false;
		Type("UploadScoreUI RetryUpload", "wait 1");
		Assert.True(Shown(Scene.UI.UploadResultUI));
		Assert.Equal(800, Assert.Single(SingleAPI.Scores).Score);
	}

	// The rank reply is parsed without a look at its status, so a failed one throws and only the
	// connecting spinner's timeout closes it.
	[Fact]
	public void AFailedRankReplyLeavesTheSpinnerToTimeOut()
	{
		SingleAPI.Offline = true;
		Type("MainMenuUI OnPrizeChallenge", "NewActiveGameUI OnSure", "wait 1", "ActivityRoomsUI OnInfinityInfo", "wait 1");
		Assert.True(Shown(Scene.UI.NetConnetingUI));
		Assert.StartsWith("KeyNotFoundException", Assert.Single(Engine.Errors));

		Type("wait 5");
		Assert.Equal("网络连接失败!", Scene.UI.NetConnetingUI.GetComponent<NetConneting>().tips.text);
		Type("wait 1.5");
		Assert.False(Shown(Scene.UI.NetConnetingUI));
	}

	// J17 (in the endless level): planes keep coming down the screen, where the player's bullets
	// shoot one down and he picks up the score that it drops; a boss comes with its blood scaled by
	// the step, its death brings back the level's music, the next boss and a roll message; the last
	// life lost commits the score and offers the revive with the server's answer; the menu ends the
	// run.
	[Fact]
	public void TheEndlessLevelSendsWavesAndBossesAndCommitsTheScoreAtTheEnd()
	{
		Type("MainMenuUI OnPrizeChallenge", "NewActiveGameUI OnSure", "wait 1", "roomsParent/ActivityRoom(Clone)#1 OnClick", "wait 1",
			"ChoosePlaneUI PlayButtonClick", "wait 1", "LoadingLevelUI EnterGame");
		Assert.Equal(Scene.SceneNames.Length - 2, Application.loadedLevel);
		PlaneMaster.Miss = 100;
		Type("touch 240 200");
		for (int i = 0; i < 100 && InfinitLevelNpcCreate.planeDestroy == 0; i++)
			Type("wait 0.05");
		Assert.Equal(1, InfinitLevelNpcCreate.planeDestroy);
		Vector3 drop = Camera.mainCamera.WorldToScreenPoint(GameObject.Find("Score(Clone)").transform.position);
		HoldFire();
		Type("touch " + (int)drop.x + " 200", "wait 8");
		Assert.Equal(100, PlaneMaster.TotalScores);
		Assert.True(InfinitLevelNpcCreate.isInfinityBoss);
		Assert.Equal(0.6f, InfinitLevelNpcCreate.GetBloodScale(), 3);
		Assert.True(UIManager.levelEnemyNum >= 3);

		Type("wait 50");
		foreach (string cube in new[] { "CollisionCube0", "CollisionCube1", "CollisionCube2" })
			Hit(cube, 100);
		Type("wait 1");
		Hit("CollisionCube3", 100);
		Hit("CollisionCube4", 100);
		Type("wait 1");
		Hit("CollisionCube5", 200);
		Type("wait 3");
		Assert.Equal(1, InfinitLevelNpcCreate.bossDestroy);
		Assert.NotEqual("bgBoss", Scene.Manager.GetComponent<SoundBackground>().audioSource.clip.name);
		Assert.NotEqual(string.Empty, GameRunPanel.self.rollmsg.text);
		Type("wait 10");
		Assert.Equal(2, InfinitLevelNpcCreate.levelStep);

		PlaneMaster.TotalScores = 700;
		PlaneMaster.Life = 1;
		PlaneMaster.Miss = -1;
		PlaneMaster.ApplyDamage(500);
		Type("wait 2");
		Assert.True(Shown(Scene.UI.ConfirmReviveUI));
		Assert.Equal(700, Assert.Single(SingleAPI.Scores).Score);
		Assert.Contains("积分上传成功", Scene.UI.ConfirmReviveUI.GetComponent<ConfirmRevive>().info.text);
		Type("ConfirmReviveUI Menu", "wait 1");
		Assert.True(Shown(Scene.UI.ChooseLevelUI));
		Assert.False(PlaneMaster.isInfinity);
		Assert.Empty(Engine.Errors);
	}
}
