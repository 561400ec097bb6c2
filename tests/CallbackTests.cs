/*
 * Sends messages through SdkSends as the community SDK would and checks what each one changes:
 * money, items, owned planes, the user's name and icon, and which screen a promotion or challenge
 * opens. The constructor starts the game before each test, so both tests begin with 2000 money.
 */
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
	// comes back as EditUserInfoCallback; a team page that cannot be reached says so in a dialog.
	[Fact]
	public void SdkCallbacksChangeTheGame()
	{
		int shields = PlaneMaster.SkillShieldNum;
		// 2000 plus 500 gives the 2500 asserted below; item type 5 with count 2 adds two shields,
		// and type 4 marks entry 3 of UNPlaneBuy as bought.
		SdkSends("AddMoney", "500");
		SdkSends("AddItem", "{\"status\":1,\"data\":[{\"type\":5,\"count\":2},{\"type\":4,\"count\":1}]}");
		Assert.Equal(2500, PlaneMaster.Money);
		Assert.Equal(shields + 2, PlaneMaster.SkillShieldNum);
		Assert.Equal(1, PlaneMaster.UNPlaneBuy[3]);

		Type("NGUIManager EditUserInfo", "wait 1");
		Assert.Equal(SingleAPI.Nickname, AccountManager.myNameStr);
		Assert.EndsWith("avatar.png?v=1", AccountManager.myIconUrl);

		// Offline is cleared again once the dialog is checked, so the type 5 promotion that
		// follows reaches the shop.
		SingleAPI.Offline = true;
		SdkSends("StartPromotActivity", "{\"status\":1,\"data\":{\"type\":3}}");
		Type("wait 0.1");
		Assert.Equal("网络连接失败!", Scene.UI.SingleDialogUI.GetComponent<SingleDialog>().label.text);
		SingleAPI.Offline = false;
		Type("SingleDialogUI OnClose");
		SdkSends("StartPromotActivity", "{\"status\":1,\"data\":{\"type\":5}}");
		Assert.True(Shown(Scene.UI.ShopUI));

		Type("NGUIManager DisplayMainMenuUI");
		SdkSends("StartChallenge", "{}");
		Type("wait 1");
		Assert.True(Shown(Scene.UI.ActivityRoomsUI));
		Assert.True(PlaneMaster.isInfinity);
		SdkSends("StartNormalLevel", null);
		Assert.True(Shown(Scene.UI.ChooseLevelUI));
		Assert.False(Shown(Scene.UI.ActivityRoomsUI));
		Assert.False(PlaneMaster.isInfinity);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CallbacksRefuseWhatTheirCodeRefuses()
	{
		// The negative amount and the item and promotion replies with status 0 are all refused;
		// the only trace is the single charge of code 4 from StartCharge.
		SdkSends("AddMoney", "-2500");
		SdkSends("AddItem", "{\"status\":0,\"data\":[{\"type\":1,\"count\":100}]}");
		SdkSends("StartPromotActivity", "{\"status\":0,\"data\":{\"type\":5}}");
		SdkSends("StartCharge", null);
		Type("wait 1");
		Assert.Equal(new[] { 4 }, com.aldenia.PaymentSdkV2.PaymentJoy.Charges);
		Assert.Equal(2000, PlaneMaster.Money);
		Assert.False(Shown(Scene.UI.ShopUI));

		Type("MainMenuUI OnHelp");
		SdkSends("StartPromotActivity", "{\"status\":1,\"data\":{\"type\":1}}");
		Assert.False(Shown(Scene.UI.ActivityRoomsUI));
		Assert.Empty(Engine.Errors);
	}
}
