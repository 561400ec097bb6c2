using com.joymeng.gamecenter.sdk.offline.api;
using UnityEngine;
using Xunit;

public class CallbackTests : GameTest
{
	public CallbackTests()
	{
		StartGame();
	}

	// J21: what the community SDK sends to JavaInterface changes the game's state; the avatar edit
	// comes back as EditUserInfoCallback; a failed team page says so in a dialog.
	[Fact]
	public void SdkCallbacksChangeTheGame()
	{
		int shields = PlaneMaster.SkillShieldNum;
		Type("JavaInterface AddMoney 500",
			"JavaInterface AddItem {\"status\":1,\"data\":[{\"type\":5,\"count\":2},{\"type\":4,\"count\":1}]}");
		Assert.Equal(2500, PlaneMaster.Money);
		Assert.Equal(shields + 2, PlaneMaster.SkillShieldNum);
		Assert.Equal(1, PlaneMaster.UNPlaneBuy[3]);

		Type("NGUIManager EditUserInfo", "wait 1");
		Assert.Equal(SingleAPI.Nickname, AccountManager.myNameStr);
		Assert.EndsWith("avatar.png?v=1", AccountManager.myIconUrl);

		Type("JavaInterface onShowTearmCallback {\"status\":-1}");
		Assert.Equal("网络连接失败!", Scene.UI.SingleDialogUI.GetComponent<SingleDialog>().label.text);
		Type("SingleDialogUI OnClose", "JavaInterface StartPromotActivity {\"status\":1,\"data\":{\"type\":5}}");
		Assert.True(Shown(Scene.UI.ShopUI));

		Type("NGUIManager DisplayMainMenuUI", "JavaInterface StartChallenge {}", "wait 1");
		Assert.True(Shown(Scene.UI.ActivityRoomsUI));
		Assert.True(PlaneMaster.isInfinity);
		Type("JavaInterface StartNormalLevel");
		Assert.True(Shown(Scene.UI.ChooseLevelUI));
		Assert.False(Shown(Scene.UI.ActivityRoomsUI));
		Assert.False(PlaneMaster.isInfinity);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CallbacksRefuseWhatTheirCodeRefuses()
	{
		Type("JavaInterface AddMoney -2500",
			"JavaInterface AddItem {\"status\":0,\"data\":[{\"type\":1,\"count\":100}]}",
			"JavaInterface StartPromotActivity {\"status\":0,\"data\":{\"type\":5}}");
		Assert.Equal(2000, PlaneMaster.Money);
		Assert.False(Shown(Scene.UI.ShopUI));

		Type("MainMenuUI OnHelp", "JavaInterface StartPromotActivity {\"status\":1,\"data\":{\"type\":1}}");
		Assert.False(Shown(Scene.UI.ActivityRoomsUI));
		Assert.Empty(Engine.Errors);
	}
}
