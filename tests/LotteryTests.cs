using com.joymeng.gamecenter.sdk.offline.api;
using UnityEngine;
using Xunit;

public class LotteryTests : GameTest
{
	Shakeshake lottery;

	public LotteryTests()
	{
		StartGame();
		lottery = Scene.UI.LotteryUI.GetComponent<Shakeshake>();
	}

	// J19: the award list comes from the URL the SDK gives, a draw shows its award and gives it
	// (the seeded draw is the J22 plane, itemId 2).
	[Fact]
	public void ADrawShowsItsAwardAndGivesIt()
	{
		Type("MainMenuUI ShowLottery", "wait 1");
		Assert.Equal(8, LotteryManager.lotteryAwards.Length);
		Assert.Equal("摇一摇", lottery.tips.text);

		Type("shake", "wait 2");
		Assert.Equal("J22战机x1", lottery.awardNum.text);
		Assert.Equal(1, PlaneMaster.UNPlaneBuy[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("UNPlaneBuy1"));
		Type("wait 3");
		Assert.Equal(string.Empty, lottery.awardNum.text);
		Type("NGUIManager HideLotteryUI");
		Assert.True(UIManager.volumeSwitch);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WithoutTheServerTheLotteryGivesNothing()
	{
		SingleAPI.Offline = true;
		Type("MainMenuUI ShowLottery", "wait 1");
		Assert.Equal("获取信息失败,请检查网络连接后退出重试!", lottery.tips.text);
		Assert.False(LotteryManager.isInit);

		Type("shake", "wait 5");
		Assert.Equal(string.Empty, lottery.awardNum.text);
		Assert.Equal(2000, PlaneMaster.Money);
		Assert.Empty(Engine.Errors);
	}

	// A draw that the server fails shows the error, and the next shake draws again.
	[Fact]
	public void AFailedDrawLetsTheNextShakeDraw()
	{
		Type("MainMenuUI ShowLottery", "wait 1");
		SingleAPI.Offline = true;
		Type("shake", "wait 2");
		Assert.Equal("获取信息失败,请检查网络连接后退出重试!", lottery.tips.text);

		SingleAPI.Offline = false;
		Type("shake", "wait 2");
		Assert.NotEqual(string.Empty, lottery.awardNum.text);
		Assert.Empty(Engine.Errors);
	}
}
