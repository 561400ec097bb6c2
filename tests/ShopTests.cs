/*
 * Drives the shop through typed taps and checks coins, levels, prices, purchase-button visibility
 * and where Back leads. Each test calls StartGame, then sends taps with Type in order, so each tap
 * depends on the screen the previous one left showing. Assertions read ShopUI labels through the
 * Shop property and static state in PlaneMaster, Master and UIManager.
 */
using UnityEngine;
using Xunit;
using com.aldenia.PaymentSdkV2;

public class ShopTests : GameTest
{
	ShopUI Shop { get { return Scene.UI.ShopUI.GetComponent<ShopUI>(); } }

	// J6: coins buy a skill level and POW, short money goes to the billing stand-in and changes nothing, leaving starts the run.
	[Fact]
	public void ShopSpendsCoinsRefusesWhenShortAndLeavesIntoTheRun()
	{
		// These preferences are set before StartGame so the starting game sees them.
		PlayerPrefs.SetInt("levelLockIndex", 2);
		PlayerPrefs.SetInt("isActiveGame", 1);
		StartGame();
		Type("MainMenuUI StartGame", "ChooseLevelUI nextLevel", "ChooseLevelUI PlayButtonClick", "ChoosePlaneUI PlayButtonClick", "wait 1",
			"LoadingLevelUI EnterGame");
		Assert.Equal("2000", Shop.money.text);
		Assert.Equal("$800", Shop.skillShieldPrice.text);

		Type("ShopUI UpSkillShield", "ShopUI showAttributeGrid", "ShopUI BuyAttribute1");
		Assert.Equal(1, PlaneMaster.SkillShield);
		Assert.Equal(1, PlaneMaster._attribute[0].POW);
		// 2000 coins minus the 800 shield level and the 600 first POW level leaves 600; the next
		// POW level is shown at 1200.
		Assert.Equal("600", Shop.money.text);
		Assert.Equal("$1200", Shop.attri1Price.text);

		// With 600 coins against a 1200 price, the purchase changes neither POW nor money, and the
		// game stays paused.
		Type("ShopUI BuyAttribute1", "wait 1");
		Assert.Equal(new[] { 2 }, PaymentJoy.Charges);
		Assert.Equal(1, PlaneMaster._attribute[0].POW);
		Assert.Equal(600, PlaneMaster.Money);
		Assert.Equal(GameState.Pause, Master.gameState);

		Type("ShopUI BackButtonClick");
		Assert.Equal(UIState.GameRun, UIManager.UIStated);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.True(Shown(Scene.UI.GameRunUI));
		Assert.Empty(Engine.Errors);
	}

	// The quality panel keeps its own state to return to, so the shop's Back still goes to the
	// plane screen that opened the shop.
	[Fact]
	public void TheQualityPanelKeepsTheShopsBackTarget()
	{
		StartGame();
		Type("NGUIManager SureNewGame", "ChooseLevelUI PlayButtonClick", "ChoosePlaneUI OnEnhance",
			"NGUIManager DisplayQualitySetting", "NGUIManager HideQualitySetting");
		Assert.Equal(UIState.GameStore, UIManager.UIStated);
		Type("ShopUI BackButtonClick");
		Assert.True(Shown(Scene.UI.ChoosePlaneUI));
		Assert.False(Shown(Scene.UI.GameRunUI));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PricesRiseWithTheLevelAndTheButtonGoesAtTheCap()
	{
		StartGame();
		PlaneMaster.Money = 20000;
		ShopUI.curPage = 2;
		Type("NGUIManager DisplayShopUI");
		for (int i = 0; i < 5; i++)
			Type("ShopUI BuyAttribute2", "ShopUI UpSkillFission");
		Assert.Equal(5, PlaneMaster._attribute[0].DEX);
		Assert.Equal(5, PlaneMaster.SkillFission);
		// Attribute levels cost 600 times the new level, so 600+1200+…+3000 = 600*15; skill levels
		// cost 800 plus 200 per level already owned, so 800*5+200*(0+1+2+3+4).
		Assert.Equal(20000 - 600 * 15 - (800 * 5 + 200 * 10), PlaneMaster.Money);
		Assert.Equal(30, PlaneMaster.Miss);
		Assert.False(Shop.buyAttri2.gameObject.active);
		// A non-null result means the tap on the hidden button was refused.
		Assert.NotNull(Program.Do("ShopUI BuyAttribute2"));
		Assert.Equal(5, PlaneMaster._attribute[0].DEX);
		Assert.True(Shop.buyAttri1.gameObject.active);
		Type("ShopUI showSkillGrid");
		Assert.False(Shop.buySkillFission.gameObject.active);
		Assert.False(PlaneMaster.IsBuySkillFission());
		Assert.Empty(PaymentJoy.Charges);
	}
}
