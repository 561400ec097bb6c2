/*
 * Plane-select screen for four planes that turns a camera to the plane at the static curPlane and
 * rebuilds the panel from it every frame. Ownership lives in PlaneMaster.UNPlaneBuy, one entry per
 * plane with 1 meaning owned; checkPlaneLock turns it into the lock icon and playBtn state.
 * BuyButtonClick spends in-game money or falls back to payment, and PlayButtonClick hands the
 * zero-based plane index to PlaneMaster before loading.
 */
using UnityEngine;

public class ChoosePlanePanel : MonoBehaviour {
	public static int curPlane = 1;
	public static int MAXPLANE = 4;
	public GameObject PlanesGrid;
	public GameObject ViewUICamera;
	public UIButton playBtn;
	public UIButton nextBtn;
	public UIButton preBtn;
	public UILabel[] ItemNum;
	public UILabel priceLabel;
	public UILabel moneyLabel;
	public UILabel buyLabel;
	public UILabel levelLockLabel;
	public UIButton buyButton;
	public GameObject buyBoard;
	public UIButton enhanceButton;
	public UISlider attri1;
	public UISlider attri2;
	public UISlider attri3;
	public PlaneGridPanel planeGrid;
	public UILabel planeName;
	public AudioClip slideSound;

	/// <summary>
	/// Four counts per plane in the order AddItemGift applies them (electronic, fission,
	/// self-healing, shield); for example plane index 2 uses entries 8 to 11, three of each.
	/// </summary>
	private static int[] buyPlaneGift = { 0,0,0,0, 2,2,2,2, 3,3,3,3, 4,4,4,4 };
	
	private Vector3 axi;
	
	private int[] unlockLevel = new int[] {0, 4, 8, 12};
	/// <summary>
	/// Three values per plane on a 0 to 5 scale; Update divides by 5 for the sliders, so SU-47
	/// (curPlane 3, entries 6 to 8) gives 0.8, 0.6 and 0.8.
	/// </summary>
	private int[] planeAttribute = new int[] {
		1, 2, 3, //F-5
		3, 3, 3, //J-22
		4, 3, 4, //SU-47
		5, 5, 5  //J-20
	};
	/// <summary>
	/// Entry 0 is empty so curPlane 1 to 4 indexes a name directly.
	/// </summary>
	private string[] planeNames = new string[] {string.Empty, "F-5", "J-22", "SU-47", "J-20"};
	public UISprite promot;

	// Use this for initialization
	void Start () {
		curPlane = 1;
		// Identity rotation matches plane 1, whose target angle in nextPlane and prePlane is 0
		// degrees.
		ViewUICamera.transform.rotation = Quaternion.identity;
		Save.getPlaneLuck();
		checkPlaneLock();
	}

	void Reset()
	{
		Save.getPlaneLuck();
		checkPlaneLock();
	}

	private void checkPlaneLock()
	{
		// Nothing changes while planeGrid has no lock objects.
		if (planeGrid._locks != null && planeGrid._locks.Length > 0) {
			planeGrid._locks[curPlane-1].gameObject.SetActiveRecursively(PlaneMaster.UNPlaneBuy[curPlane-1] == 0);
			playBtn.isEnabled = PlaneMaster.UNPlaneBuy[curPlane-1] == 1; 
		}
	}
	
	// Update is called once per frame
	void Update () {
		//飞机命名
		planeName.text = planeNames[curPlane];
		//加载属性值
		attri1.sliderValue = (float)planeAttribute[(curPlane-1)*3] / 5;
		attri2.sliderValue = (float)planeAttribute[(curPlane-1)*3+1] / 5;
		attri3.sliderValue = (float)planeAttribute[(curPlane-1)*3+2] / 5;
		// An unowned plane shows its price, red when it exceeds PlaneMaster.Money and green
		// otherwise, with the buy button and board; an owned plane shows the enhance button
		// instead.
		moneyLabel.text = PlaneMaster.Money.ToString();
		//判断载入为购买还是强化
		if (PlaneMaster.UNPlaneBuy[curPlane-1] == 0) {
			//判断是否有钱买
			if (getMoney(curPlane-1) > PlaneMaster.Money)
				priceLabel.text = "[ff0000]$"+getMoney(curPlane-1)+"[-]";    
			else
				priceLabel.text = "[00ff00]$"+getMoney(curPlane-1)+"[-]";   
				
			priceLabel.enabled = true;
			buyButton.gameObject.SetActiveRecursively(true);
			buyBoard.gameObject.SetActiveRecursively(true);
			enhanceButton.gameObject.SetActiveRecursively(false);
			buyButton.isEnabled = true;
		} else {
			priceLabel.enabled = false;
			buyButton.gameObject.SetActiveRecursively(false);
			buyBoard.gameObject.SetActiveRecursively(false);
			enhanceButton.gameObject.SetActiveRecursively(true);
		}

		checkPlaneLock();

		// The arrow sprites are only faded at either end; nextPlane and prePlane clamp curPlane
		// themselves.
		if (curPlane == MAXPLANE) {
			nextBtn.GetComponentInChildren<UISprite>().alpha = 0;
		} else {
			nextBtn.GetComponentInChildren<UISprite>().alpha = 1;
		}
		
		if (curPlane == 1) {
			preBtn.GetComponentInChildren<UISprite>().alpha = 0;
		} else {
			preBtn.GetComponentInChildren<UISprite>().alpha = 1;
		}
		//更新武器数量
		ItemNum[0].text = buyPlaneGift[(curPlane-1)*4].ToString();
		ItemNum[1].text = buyPlaneGift[(curPlane-1)*4+1].ToString();
		ItemNum[2].text = buyPlaneGift[(curPlane-1)*4+2].ToString();
		ItemNum[3].text = buyPlaneGift[(curPlane-1)*4+3].ToString();
		
		// The marker goes on the plane suggested for the chosen level: above 7 marks plane 4, 6
		// and 7 mark plane 3, 3 to 5 mark plane 2, lower levels show none.
		if (UIManager._levelIndex > 7) {
			if(curPlane == 4) {
				NGUITools.SetActive(promot.gameObject, true);
			} else {
				NGUITools.SetActive(promot.gameObject, false);
			}
		} else if(UIManager._levelIndex > 5) {
			if(curPlane == 3) {
				NGUITools.SetActive(promot.gameObject, true);
			} else {
				NGUITools.SetActive(promot.gameObject, false);
			}
		} else if(UIManager._levelIndex > 2) {
			if(curPlane == 2) {
				NGUITools.SetActive(promot.gameObject, true);
			} else {
				NGUITools.SetActive(promot.gameObject, false);
			}
		} else {
			NGUITools.SetActive(promot.gameObject, false);
		}
		
		if(UIManager.UIStated == UIState.SelectPlane && Input.GetKeyDown(KeyCode.Escape)) {
			BackButtonClick();
		}
	}
	
	//下一架飞机
	private void nextPlane() {
		if (curPlane < MAXPLANE) {
			curPlane += 1;
			// The camera turns 360/4 = 90 degrees per plane, so curPlane 3 sits at 180 degrees.
			TweenRotation.Begin(ViewUICamera, 0.5f, Quaternion.AngleAxis(360f/MAXPLANE*(curPlane-1), ViewUICamera.transform.up));
			checkPlaneLock();
			NGUITools.PlaySound(slideSound);
		}
	}
	
	//上一架飞机
	private void prePlane() {
		if (curPlane > 1) {
			curPlane -= 1;
			TweenRotation.Begin(ViewUICamera, 0.5f, Quaternion.AngleAxis(360f/MAXPLANE*(curPlane-1), ViewUICamera.transform.up));
			checkPlaneLock();
			NGUITools.PlaySound(slideSound);
		}
	}
	
	//返回方法
	private void BackButtonClick() {
		NGUIManager.self.HidePanel(gameObject);
		
		// In infinity mode Back returns to the activity rooms or the main menu depending on
		// PreUIState, otherwise to level selection.
		if(NGUIManager.startInfinity) {
			if(NGUIManager.PreUIState == UIState.ActivityRooms) {
				NGUIManager.self.DisplayActivityRoomsUI();
			} else {
				NGUIManager.self.DisplayMainMenuUI();
			}
		} else {
			UIManager.UIStated = UIState.SelectLevel;
			NGUIManager.self.DisplayChooseLevels();
		}
	}
	
	private void PlayButtonClick()
	{
		NGUIManager.self.HidePanel(gameObject);
		NGUIManager.self.DisplayLoadingLevelUI();
		UIManager.UIStated = UIState.Loading;
		PlaneMaster.Index = curPlane-1;
		PlaneMaster.CalculateAttribute();
	}
	
	private void BuyButtonClick() {
		// Under GameVersion 1, plane 2 is unlocked through the installed gamebox instead of money;
		// otherwise an affordable price is deducted, and a shortfall leads to payment, or to the
		// activation UI for versions 4 and 6 when isActiveGame is 0.
		if(curPlane == 2 && Master.GameVersion == 1) {
			if(CommunityInsUnity.Instance.isInstallGamebox()) {
				PlaneMaster.UNPlaneBuy[1] = 1;
			} else {
				NGUIManager.self.DisplayConfirmDowloadJoyUI();
			}
		} else if(PlaneMaster.Money >= getMoney(curPlane-1)) {
			PlaneMaster.UNPlaneBuy[curPlane-1] = 1;
			PlaneMaster.promptPlaneLuck = 0;
			Save.setPlaneLuck();
			PlaneMaster.Money -= getMoney(curPlane-1);
		} else {
			if(PlaneMaster.isActiveGame == 0) {
				if(Master.GameVersion == 4 || Master.GameVersion == 6) {
					NGUIManager.self.DisplayActiveGameUI();
				} else {
                    PaymentManager.getInstance.PayBuyPlane();
				}
			} else {
				PaymentManager.getInstance.PayBuyPlane(); //开始调用支付
			}
		}
	}
	
	private void OnEnhance() {
		PlaneMaster.Index = curPlane-1;
		NGUIManager.PreUIState = UIState.SelectPlane;
		NGUIManager.self.HidePanel(gameObject);
		ShopUI.curPage = 2;
		NGUIManager.self.DisplayShopUI();
	}
	
	//返回不同id 飞机价格
	private int getMoney(int index) {
		// index is curPlane-1, so plane 1 (index 0) costs nothing and plane 2 costs 4000.
		switch(index) {
		case 1:
			return 4000;
		case 2:
			return 6000;
		case 3:
			return 9000;
		case 4:
			return 16000;
		}
		return 0;
	}
	
	public static void AddItemGift(int id) {
		PlaneMaster.SkillElectronicNum += buyPlaneGift[id*4];
		PlaneMaster.SkillFissionNum += buyPlaneGift[id*4+1];
		PlaneMaster.SkillSelfHealingNum += buyPlaneGift[id*4+2];
		PlaneMaster.SkillShieldNum += buyPlaneGift[id*4+3];
	}
}
