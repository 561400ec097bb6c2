/*
 * Drives the level and plane choice screens through typed UI commands and checks stars, locks,
 * page moves, play button state and payment charges. Each test sets the save through PlayerPrefs
 * before StartGame so the screens read it when they open. PaymentJoy records every charge code,
 * and its answer decides whether a paid level or plane takes effect.
 */
using UnityEngine;
using Xunit;
using com.aldenia.PaymentSdkV2;

public class ChooseTests : GameTest
{
	/// <summary>
	/// Walks a slash-separated path one child at a time from root, so every name on the path must
	/// be an existing child.
	/// </summary>
	static GameObject Find(GameObject root, string path)
	{
		Transform t = root.transform;
		foreach (string name in path.Split('/'))
			t = t.FindChild(name);
		return t.gameObject;
	}

	// J3: stars and locks from the save, one page per drag, the level to buy stays shut unpaid, an open level goes on.
	[Fact]
	public void ChooseLevelShowsTheSaveAndAsksToBuyLevelTwo()
	{
		// With levelLockIndex 2 and three stars saved for the first level, level1 shows star3 but
		// not star4 and has no lock.
		PlayerPrefs.SetInt("levelLockIndex", 2);
		PlayerPrefs.SetInt("levelStar0", 3);
		StartGame();
		Type("MainMenuUI StartGame");
		ChooseLevelPanel panel = Scene.UI.ChooseLevelUI.GetComponent<ChooseLevelPanel>();
		GameObject grid = panel.levelsGrid;
		Assert.True(Find(grid, "level1/Stars/star3").active);
		Assert.False(Find(grid, "level1/Stars/star4").active);
		Assert.False(Find(grid, "level1/lock").active);

		// Two drags under one press still move a single page, from level 1 to 2.
		Type("Drag OnPress", "Drag OnDrag -10,0", "Drag OnDrag -10,0");
		Assert.Equal(2, ChooseLevelPanel.curLevel);
		Assert.False(Find(grid, "level2/lock").active);
		// Level 2 is open but still charges code 1; with no payment answer the game stays
		// inactive, on level selection and Ready.
		Type("ChooseLevelUI PlayButtonClick", "wait 1");
		Assert.Equal(new[] { 1 }, PaymentJoy.Charges);
		Assert.Equal(0, PlaneMaster.isActiveGame);
		Assert.Equal(UIState.SelectLevel, UIManager.UIStated);
		Assert.Equal(GameState.Ready, Master.gameState);

		Type("NGUIManager DisplayBuyLevelUI", "BuyLevelUI OnBuy", "wait 1");
		Assert.False(Shown(Scene.UI.BuyLevelUI));
		Assert.Equal(new[] { 1, 1 }, PaymentJoy.Charges);
		Assert.Equal(0, PlaneMaster.isActiveGame);

		Type("Drag OnPress", "Drag OnDrag -10,0");
		Assert.True(Find(grid, "level3/lock").active);
		Assert.False(panel.playBtn.isEnabled);
		// Two presses with a rightward drag each move back from level 3 to level 1, which is open
		// and goes straight to plane choice.
		Type("Drag OnPress", "Drag OnDrag 10,0", "Drag OnPress", "Drag OnDrag 10,0", "ChooseLevelUI PlayButtonClick");
		Assert.Equal(1, UIManager._levelIndex);
		Assert.Equal(UIState.SelectPlane, UIManager.UIStated);
		Assert.True(Shown(Scene.UI.ChoosePlaneUI));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PaidLevelPurchaseActivatesTheGameAndOpensLevelTwo()
	{
		PlayerPrefs.SetInt("levelLockIndex", 2);
		StartGame();
		// Answer 1 makes the charge succeed, so the first play click activates the game and saves
		// it, and the second goes on.
		PaymentJoy.SetAnswerForTest(1);
		Type("MainMenuUI StartGame", "ChooseLevelUI nextLevel", "ChooseLevelUI PlayButtonClick", "wait 1");
		Assert.Equal(1, PlaneMaster.isActiveGame);
		Assert.Equal(1, PlayerPrefs.GetInt("isActiveGame"));

		Type("ChooseLevelUI PlayButtonClick");
		Assert.Equal(2, UIManager._levelIndex);
		Assert.True(Shown(Scene.UI.ChoosePlaneUI));
		Assert.Empty(Engine.Errors);
	}

	// J4: plane 1 owned, plane 2 recommended for level 3 but locked and unpaid, the owned plane goes to loading.
	[Fact]
	public void ChoosePlaneKeepsAnUnpaidPlaneLockedAndLoadsWithTheOwnedOne()
	{
		PlayerPrefs.SetInt("levelLockIndex", 3);
		StartGame();
		Type("MainMenuUI StartGame", "ChooseLevelUI nextLevel", "ChooseLevelUI nextLevel", "ChooseLevelUI PlayButtonClick");
		ChoosePlanePanel panel = Scene.UI.ChoosePlaneUI.GetComponent<ChoosePlanePanel>();
		Assert.False(panel.planeGrid._locks[0].gameObject.active);
		Assert.True(panel.playBtn.isEnabled);
		Assert.False(panel.promot.gameObject.active);

		// curPlane counts from 1 while _locks counts from 0, so plane 2's lock is _locks[1].
		Type("Drag OnPress", "Drag OnDrag -10,0", "Drag OnDrag -10,0");
		Assert.Equal(2, ChoosePlanePanel.curPlane);
		Assert.True(panel.planeGrid._locks[1].gameObject.active);
		Assert.False(panel.playBtn.isEnabled);
		Assert.True(panel.promot.gameObject.active);
		Type("ChoosePlaneUI BuyButtonClick", "wait 1");
		Assert.Equal(new[] { 7 }, PaymentJoy.Charges);
		Assert.Equal(0, PlaneMaster.UNPlaneBuy[1]);
		Assert.Equal(2000, PlaneMaster.Money);
		Assert.True(panel.planeGrid._locks[1].gameObject.active);

		Type("Drag OnPress", "Drag OnDrag 10,0", "ChoosePlaneUI PlayButtonClick");
		Assert.Equal(0, PlaneMaster.Index);
		Assert.Equal(UIState.Loading, UIManager.UIStated);
		Assert.True(Shown(Scene.UI.LoadingLevelUI));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlaneBoughtWithCoinsOrPaidIsOwnedSavedAndFlown()
	{
		StartGame();
		PlaneMaster.Money = 5000;
		// Plane 2 costs 4000 coins here: 5000 drops to 1000 and no charge is made.
		Type("MainMenuUI StartGame", "ChooseLevelUI PlayButtonClick", "ChoosePlaneUI nextPlane", "ChoosePlaneUI BuyButtonClick");
		Assert.Equal(1, PlaneMaster.UNPlaneBuy[1]);
		Assert.Equal(1000, PlaneMaster.Money);
		Assert.Equal(1, PlayerPrefs.GetInt("UNPlaneBuy1"));
		Assert.Empty(PaymentJoy.Charges);

		PaymentJoy.SetAnswerForTest(1);
		// Plane 3 is paid with charge 8 instead of coins, so money stays 1000 and three shields
		// are added to the new player's count.
		Type("ChoosePlaneUI nextPlane", "ChoosePlaneUI BuyButtonClick", "wait 1");
		Assert.Equal(new[] { 8 }, PaymentJoy.Charges);
		Assert.Equal(1, PlayerPrefs.GetInt("UNPlaneBuy2"));
		Assert.Equal(Save.newPlayerSkillNum + 3, PlaneMaster.SkillShieldNum);
		Assert.Equal(1000, PlaneMaster.Money);

		Type("ChoosePlaneUI prePlane", "ChoosePlaneUI PlayButtonClick");
		Assert.Equal(1, PlaneMaster.Index);
		Assert.True(Shown(Scene.UI.LoadingLevelUI));
		Assert.Empty(Engine.Errors);
	}
}
