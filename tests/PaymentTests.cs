/*
 * Checks each charge point against the recorders of the payment and community SDKs: a test types
 * its way from the started game to a purchase, then compares PaymentJoy.Charges and
 * SingleAPI.Consumes with the player's money, skill counts and bought planes. Only a test that
 * calls SetAnswerForTest gets a paid answer.
 */
using System.Linq;
using com.aldenia.PaymentSdkV2;
using com.joymeng.gamecenter.sdk.offline.api;
using UnityEngine;
using Xunit;

public class PaymentTests : GameTest
{
	public PaymentTests()
	{
		StartGame();
	}

	/// <summary>
	/// Sums all four skill counts, so a test can see whether any skill was given without knowing
	/// which one.
	/// </summary>
	static int Skills()
	{
		return PlaneMaster.SkillElectronicNum + PlaneMaster.SkillFissionNum + PlaneMaster.SkillSelfHealingNum + PlaneMaster.SkillShieldNum;
	}

	// J20: each charge point from its screen; the billing stand-in answers unpaid, the failed branch
	// runs and nothing is given or reported.
	[Theory]
	[InlineData(1, "NGUIManager DisplayBuyLevelUI", "BuyLevelUI OnBuy")]
	[InlineData(1, "NGUIManager DisplayPayActiveGameUI", "PayActiveGameUI/Buy OnClick")]
	[InlineData(2, "NGUIManager DisplayShopUI", "ShopUI UpSkillShield")]
	[InlineData(6, "MainMenuUI ContinueGame", "wait 1", "LoadingLevelUI BuySkill2")]
	[InlineData(10, "NGUIManager DisplayNewConfirmReviveUI", "NewConfirmReviveUI OnSure")]
	[InlineData(1, "NGUIManager DisplayMissionFailed", "MissionFailedUI OnBuy")]
	[InlineData(11, "NGUIManager DisplayBoxPromotUI true", "BoxPromotUI OnBuy")]
	[InlineData(12, "NGUIManager DisplayShopUI", "ShopUI OnOneKeyEnhance")]
	[InlineData(7, "MainMenuUI StartGame", "ChooseLevelUI PlayButtonClick", "ChoosePlaneUI nextPlane", "ChoosePlaneUI BuyButtonClick")]
	public void AnUnpaidChargeGivesNothing(int chargePoint, params string[] lines)
	{
		// Money is zeroed and saved before the purchase, so any coins a charge gave would show up
		// as a non-zero Money.
		PlaneMaster.Money = 0;
		Save.savePlayerDate();
		int skills = Skills();
		Type(lines);
		Type("wait 1");

		// Exactly one charge is asked for, at the expected point, and UNPlaneBuy[1] and
		// isActiveGame stay 0.
		Assert.Equal(new[] { chargePoint }, PaymentJoy.Charges);
		Assert.Equal(0, PlaneMaster.Money);
		Assert.Equal(skills, Skills());
		Assert.Equal(0, PlaneMaster.UNPlaneBuy[1]);
		Assert.Equal(0, PlaneMaster.isActiveGame);
		Assert.Empty(SingleAPI.Consumes);
		Assert.Empty(Engine.Errors);
	}

	// A paid charge gives its goods and its report reaches the community server.
	[Fact]
	public void APaidChargeGivesItsGoodsAndReportsToTheServer()
	{
		Type("MainMenuUI OnPrizeChallenge", "NewActiveGameUI OnSure", "wait 1");
		PlaneMaster.Money = 50;
		// Answer 1 makes the next charge succeed: the 50 coins set here plus the charge's 2000
		// make 2050.
		PaymentJoy.SetAnswerForTest(1);
		Type("roomsParent/ActivityRoom(Clone)#2 OnClick", "ChargeCoinUI OnSure", "wait 1");
		Assert.Equal(2050, PlaneMaster.Money);
		Assert.Equal(new[] { 4 }, PaymentJoy.Charges);
		// One JSON report reaches the server, with charge code 4 and activity 2 from the second
		// room clicked.
		Assert.Equal(new[] { "{\"chargeCode\":4,\"activityId\":2,\"money\":2,\"level\":0,\"singing\":1000001}" }, SingleAPI.Consumes);
		Assert.Empty(Engine.Errors);
	}

	// On version 1 the second plane comes with the Gamebox app instead of a payment.
	[Fact]
	public void TheGameboxPlaneAsksToDownloadTheBox()
	{
		Master.GameVersion = 1;
		PlaneMaster.Money = 0;
		Type("MainMenuUI StartGame", "ChooseLevelUI PlayButtonClick", "ChoosePlaneUI nextPlane", "ChoosePlaneUI BuyButtonClick");
		Assert.True(Shown(Scene.UI.ComfirmDowloadJoyUI));
		Type("ComfirmDowloadJoyUI OnSure");
		// The plane purchase becomes a download call on SingleAPI, and no charge is asked for.
		Assert.Contains("downloadGamebox()", SingleAPI.Calls);
		Assert.Empty(PaymentJoy.Charges);
	}
}
