/*
 * Level-select screen that moves a camera across a grid of children named level0 to level16, with
 * the static curLevel as the shared selection. Start, nextLevel and preLevel change curLevel,
 * refresh the lock and stars through checkLevelLock, and tween the camera and entry scales. The
 * difficulty buttons set Master.gamelevel and Master.facilityValue. PlayButtonClick starts a level
 * purchase, hands the level to plane selection, or for level 0 opens the prize challenge or an
 * activation prompt.
 */
using UnityEngine;

public class ChooseLevelPanel : MonoBehaviour {
	/// <summary>
	/// 0 is the prize-challenge entry and 1 to 16 are regular levels; being static, the value
	/// survives the panel being hidden and reopened.
	/// </summary>
	public static int curLevel = 1;
	
	public GameObject levelsGrid;
	public GameObject ViewUICamera;
	public UIButton normalBtn;
	public UIButton middleBtn;
	public UIButton difficultBtn;
	public UIButton playBtn;
	public UISprite planeLock;
	public UILabel levelLabel;
	public AudioClip slideSound;
	private static int MAXLEVEL = 16;
	/// <summary>
	/// Seventeen names, indexed directly by curLevel from 0 to MAXLEVEL.
	/// </summary>
	private string[] levelName = {"有奖挑战","序幕之战","深夜突袭","深入腹地","滨海守卫","沙漠据点","保护物资","破坏要塞","无尽之海","紧急事态","绝地反击","野外补给","城市困境","保卫家园","扫尾行动","最终哨卡","雷电决战"};
	
	// Use this for initialization
	void Start () {
		// GameVersion 4, 5 and 6 remove the level0 entry, and preLevel stops at 1 for the same
		// versions so it never looks that child up.
		if (Master.GameVersion == 5 || Master.GameVersion == 6 || Master.GameVersion == 4)
			GameObject.Destroy(levelsGrid.transform.FindChild("level0").gameObject);
		// The middle difficulty starts selected: its button is disabled and enlarged, and
		// facilityValue matches the 1.5 that selectMiddle sets.
		middleBtn.isEnabled = false;
		middleBtn.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		Master.facilityValue = 1.5f;
		checkLevelLock();
		ViewUICamera.transform.localPosition = levelsGrid.transform.FindChild("level"+curLevel).transform.localPosition;
	}

	void Reset()
	{
		print("reset");
		// Level 0 is moved to 1 so the lookups below target a regular level.
		if (curLevel == 0)
			curLevel = 1;
		ViewUICamera.transform.localPosition = levelsGrid.transform.FindChild("level"+curLevel).transform.localPosition;
		levelsGrid.transform.FindChild("level" + curLevel).transform.localScale = new Vector3(1f, 1f, 1f);
		checkLevelLock();
	}
	private void nextLevel()
	{
		// The selected entry sits at scale 1 and the others at 0.8, so each step shrinks the old
		// entry and grows the new one while the camera slides to it over 0.5 seconds.
		if(curLevel < MAXLEVEL) {
			curLevel += 1;
			checkLevelLock();
			TweenPosition.Begin(ViewUICamera, 0.5f, levelsGrid.transform.FindChild("level"+curLevel).transform.localPosition).method = UITweener.Method.EaseInOut;
			TweenScale.Begin(levelsGrid.transform.FindChild("level" + (curLevel-1)).gameObject, 0.5f, new Vector3(0.8f, 0.8f, 0.8f)).method = UITweener.Method.EaseInOut;
			TweenScale.Begin(levelsGrid.transform.FindChild("level" + curLevel).gameObject, 0.5f, new Vector3(1f, 1f, 1f)).method = UITweener.Method.EaseInOut;
			NGUITools.PlaySound(slideSound);
		}
	}
	
	private void preLevel()
	{
		if (Master.GameVersion == 5 || Master.GameVersion == 6 || Master.GameVersion == 4) {
			if(curLevel > 1) {
				curLevel -= 1;
				checkLevelLock();
				TweenPosition.Begin(ViewUICamera, 0.5f, levelsGrid.transform.FindChild("level"+curLevel).transform.localPosition).method = UITweener.Method.EaseInOut;
				TweenScale.Begin(levelsGrid.transform.FindChild("level" + (curLevel+1)).gameObject, 0.5f, new Vector3(0.8f, 0.8f, 0.8f)).method = UITweener.Method.EaseInOut;
				TweenScale.Begin(levelsGrid.transform.FindChild("level" + curLevel).gameObject, 0.5f, new Vector3(1f, 1f, 1f)).method = UITweener.Method.EaseInOut;
				NGUITools.PlaySound(slideSound);
			}
		} else {
			if(curLevel > 0) {
				curLevel -= 1;
				checkLevelLock();
				TweenPosition.Begin(ViewUICamera, 0.5f, levelsGrid.transform.FindChild("level"+curLevel).transform.localPosition).method = UITweener.Method.EaseInOut;
				TweenScale.Begin(levelsGrid.transform.FindChild("level" + (curLevel+1)).gameObject, 0.5f, new Vector3(0.8f, 0.8f, 0.8f)).method = UITweener.Method.EaseInOut;
				TweenScale.Begin(levelsGrid.transform.FindChild("level" + curLevel).gameObject, 0.5f, new Vector3(1f, 1f, 1f)).method = UITweener.Method.EaseInOut;
				NGUITools.PlaySound(slideSound);
			}
		}
	}
	
	private void checkLevelLock()
	{
		// Level 0 has no lock or stars, so nothing changes for it, including playBtn.
		if (curLevel > 0) {
			GameObject go = levelsGrid.transform.FindChild("level"+curLevel).gameObject;
			GameObject lockobj = go.transform.FindChild("lock").gameObject;
			// A true _levelLock entry means the level is open: the lock child is hidden and
			// playBtn is enabled.
			lockobj.SetActiveRecursively(!UIManager._levelLock[curLevel-1]);
			playBtn.isEnabled = UIManager._levelLock[curLevel-1];
			GameObject stars = go.transform.FindChild("Stars").gameObject;
			// For an open level the first N of five star children show, N being Save.levelStar;
			// for example 3 shows star1 to star3 and hides star4 and star5. A locked level or a
			// negative count hides all five.
			if (UIManager._levelLock[curLevel-1] && Save.levelStar[curLevel-1] >= 0) {
				for(int i=1; i <= Save.levelStar[curLevel-1]; i++ ) {
					stars.transform.FindChild("star"+i).gameObject.active = true;
				}
				for(int i=Save.levelStar[curLevel-1]+1; i <= 5; i++ ) {
					stars.transform.FindChild("star"+i).gameObject.active = false;
				}
			} else {
				for(int i=1; i <= 5; i++ ) {
					stars.transform.FindChild("star"+i).gameObject.active = false;
				}
			}
		}
	}
	
	private void selectNormal()
	{
		normalBtn.isEnabled = false;
		middleBtn.isEnabled = true;
		difficultBtn.isEnabled = true;
		middleBtn.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		normalBtn.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		difficultBtn.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		Master.gamelevel = GameLevel.easy;
		Master.facilityValue = 1f;
	}
	
	private void selectMiddle()
	{
		normalBtn.isEnabled = true;
		middleBtn.isEnabled = false;
		difficultBtn.isEnabled = true;
		normalBtn.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		middleBtn.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		difficultBtn.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		Master.gamelevel = GameLevel.normal;
		Master.facilityValue = 1.5f;
	}
	
	private void selectDifficult()
	{
		normalBtn.isEnabled = true;
		middleBtn.isEnabled = true;
		difficultBtn.isEnabled = false;
		middleBtn.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		difficultBtn.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		normalBtn.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		Master.gamelevel = GameLevel.hard;
		Master.facilityValue = 2f;
	}
	
	private void PlayButtonClick()
	{
		if(curLevel > 0)
		{
			// The level equal to PlaneMaster.NeedBuyLevel must be paid for unless isActiveGame is
			// 1.
			if(curLevel == PlaneMaster.NeedBuyLevel && PlaneMaster.isActiveGame != 1) {
				PaymentManager.ActiveId = 104;
				PaymentManager.getInstance.BuyLevel(); //开始调用支付
			}else {
				UIManager._levelIndex = curLevel;
				UIManager.UIStated = UIState.SelectPlane;
				NGUIManager.PreUIState = UIState.SelectLevel;
				// The current entry is shrunk to 0.8 before leaving, as in OnCancel, so every grid
				// entry is back at the unselected scale.
				levelsGrid.transform.FindChild("level"+curLevel).transform.localScale = new Vector3(0.8f, 0.8f, 0.8f); 
				NGUIManager.self.HidePanel(NGUIManager.self.ChooseLevelUI);
				NGUIManager.self.DisplayChoosePlane();
			}
		} else {
			levelsGrid.transform.FindChild("level"+curLevel).transform.localScale = new Vector3(0.8f, 0.8f, 0.8f); 
			if(PlaneMaster.isActiveGame == 0 && Master.GameVersion != 3) {
				NGUIManager.self.DisplayNewActiveGameUI();
			} else {
				NGUIManager.self.HidePanel(NGUIManager.self.ChooseLevelUI);
				MainMenuUI.self.OnPrizeChallenge();
			}
		}
	}
	
	private void OnCancel()
	{
		levelsGrid.transform.FindChild("level"+curLevel).transform.localScale = new Vector3(0.8f, 0.8f, 0.8f); 
		NGUIManager.self.HidePanel(NGUIManager.self.ChooseLevelUI);
		NGUIManager.self.DisplayMainMenuUI();
		UIManager.UIStated = UIState.MainMenu;
	}

	void Update()
	{
		levelLabel.text = levelName[curLevel];
		// For example curLevel 5 shows its name followed by (5/16); level 0 shows its name only.
		if (curLevel > 0)
			levelLabel.text += "(" + curLevel + "/16)";
		if (UIManager.UIStated == UIState.SelectLevel)
		{
			ViewUICamera.active = true;
		}
		// Escape backs out only while the UI state is SelectLevel.
		if (UIManager.UIStated == UIState.SelectLevel && Input.GetKeyDown(KeyCode.Escape))
		{
			OnCancel();
		}
	}
}
