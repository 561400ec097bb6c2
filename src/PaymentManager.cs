/*
 * Runs every in-game purchase with the same polling pattern. A starter method usually saves the
 * current Master.gameState in preGameState, switches to Pay and asks PaymentSDK to charge a
 * numeric code. It then schedules a matching Result method to run every 0.5 s. Each Result method
 * reads getResult for the same code. On success it applies the reward and reports it to
 * CommunityInsUnity with the JSON built by getCosumeInfo. On NORESULT polling continues. On
 * failure or any other code polling stops, and in most cases the saved state is restored.
 * preGameState is a single field and CancelInvoke stops every pending invoke on this object, so a
 * second purchase started before the first ends overwrites the first one's saved state, and the
 * first result to finish also stops the other's polling.
 */
using UnityEngine;
using LitJson;

public class PaymentManager : MonoBehaviour
{
	GameState preGameState;

    /// <summary>
    /// Set in Start and kept across scene loads by DontDestroyOnLoad, so purchases started from any
    /// scene reach the same instance.
    /// </summary>
    public static PaymentManager getInstance = null;
	
	/// <summary>
	/// Set by callers before a purchase. getCosumeInfo reports it as the activityId for charge code
	/// 1, and BuyLevelResult checks it for 103 on failure.
	/// </summary>
	public static int ActiveId;
	
	/// <summary>
	/// Last value computed by getChargeCode. If BuySkill.skillId is outside 1 to 4, the previous
	/// value is kept.
	/// </summary>
	private int chargeCode;
	
	
	private bool isCharging;

    // Use this for initialization
    void Start()
    {
        getInstance = this;
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void BuyLevel()
    {
		// Master.Update keeps Pay at timeScale 1. That matters because InvokeRepeating runs on
		// scaled time and would stall at timeScale 0, so the result poll would never fire.
		preGameState = Master.gameState;
		Master.gameState = GameState.Pay;
        PaymentSDK.getInstance.doCharge(1);
		// First poll after 0.2 s, then every 0.5 s until a branch calls CancelInvoke.
		InvokeRepeating("BuyLevelResult", 0.2f, 0.5f);
	}

	private void BuyLevelResult() {
        int chargeState = PaymentSDK.getInstance.getResult(1);
        if (chargeState == PaymentResultCode.PAYMENT_SUCCESS)
        {
            // CancelInvoke with no arguments cancels every pending Invoke on this component, not
            // only this poll.
            CancelInvoke();
            Master.gameState = preGameState;

            PlaneMaster.isActiveGame = 1;
            // Activation is written straight to PlayerPrefs under "isActiveGame", so it survives a
            // restart without a full save.
            PlayerPrefs.SetInt("isActiveGame", 1);
			
			CommunityInsUnity.Instance.CommitConsumeScore(getCosumeInfo(1, 4));
        }
        else if (chargeState == PaymentResultCode.PAYMENT_FAILED)
        {
			Master.gameState = preGameState;
            CancelInvoke();
			// A failed purchase started with ActiveId 103 reopens the activation panel with
			// ActiveId 105.
			if(ActiveId == 103){
				ActiveId = 105;
				NGUIManager.self.DisplayNewActiveGameUI();
			}
		}
        else if (chargeState == PaymentResultCode.PAYMENT_NORESULT)
        {
            // NORESULT does not cancel the invoke, so this method runs again 0.5 s later and keeps
            // running until a definite code arrives.
            Debug.Log("ChargePoint1 ChargeResult=NORESULT");
        }
        else
        {
            Debug.Log("ChargePoint1 ChargeResult=ORTHER_CODE");
			Master.gameState = preGameState;
            CancelInvoke();
        }
    }

    /// <summary>
    /// Charges the same code 1 as BuyLevel, but a success also revives the plane.
    /// </summary>
    public void BuyLevel360()
    {
        preGameState = Master.gameState;
        Master.gameState = GameState.Pay;
        PaymentSDK.getInstance.doCharge(1);
        InvokeRepeating("BuyLevelResult360", 0.2f, 0.5f);
    }

    private void BuyLevelResult360()
    {
        int chargeState = PaymentSDK.getInstance.getResult(1);
        if (chargeState == PaymentResultCode.PAYMENT_SUCCESS)
        {
            CancelInvoke();
            Master.gameState = preGameState;

            PlaneMaster.isActiveGame = 1;
            PlayerPrefs.SetInt("isActiveGame", PlaneMaster.isActiveGame);
            NGUIManager.self.HidePanel(NGUIManager.self.PayActiveGameUI);
            if (PlaneMaster.isInfinity)
            {
                NGUIManager.self.HidePanel(NGUIManager.self.ConfirmReviveUI);
            }
            // Revival gives two lives, full health, no skill cooldown and a respawned plane, then
            // forces Running. This overrides the preGameState restored a few lines earlier.
            PlaneMaster.Life = 2;
            PlaneMaster.Health = PlaneMaster.MAXHEALTH;
            PlaneSkill.coolDown = 0;
            PlaneMaster.PlaneBirth();
            UIManager.UIStated = UIState.GameRun;
            Master.gameState = GameState.Running;
            CommunityInsUnity.Instance.CommitConsumeScore(getCosumeInfo(1, 4));
        }
        else if (chargeState == PaymentResultCode.PAYMENT_FAILED)
        {
            CancelInvoke();
        }
        else if (chargeState == PaymentResultCode.PAYMENT_NORESULT)
        {
            Debug.Log("ChargePoint1 ChargeResult=NORESULT");
        }
        else
        {
            Debug.Log("ChargePoint1 ChargeResult=ORTHER_CODE");
            Master.gameState = preGameState;
            CancelInvoke();
        }
    }

    //购买技能升级
    public void UpSkillLevel()
    {
		preGameState = Master.gameState;
		Master.gameState = GameState.Pay;
        PaymentSDK.getInstance.doCharge(2);
        InvokeRepeating("UpSkillLevelResult", 0.2f, 0.5f);
    }

    private void UpSkillLevelResult()
    {
        int chargeState = PaymentSDK.getInstance.getResult(2);
        if (chargeState == PaymentResultCode.PAYMENT_SUCCESS)
        {
            
			// ShopUI.PaytoUpSkill chooses the upgrade. The three attribute cases raise a stat of
			// the plane at PlaneMaster.Index.
			switch (ShopUI.PaytoUpSkill)
			{
				case (SkillType.Shield):
					PlaneMaster.SkillShield++;
					break;
				case (SkillType.ElectronicInterference):
					PlaneMaster.SkillElectronicInterference++;
					break;
				case (SkillType.Fission):
					PlaneMaster.SkillFission++;
					break;
				case (SkillType.SelfHealing):
					PlaneMaster.SkillSelfHealing++;
					break;
				case (SkillType.AttributePOW):
					PlaneMaster._attribute[PlaneMaster.Index].POW++;
					break;
				case (SkillType.AttributeDEX):
					PlaneMaster._attribute[PlaneMaster.Index].DEX++;
					break;
				case (SkillType.AttributeDEF):
					PlaneMaster._attribute[PlaneMaster.Index].DEF++;
					break;
			}
			// All attribute and skill levels are written back, whichever one changed. Attribute
			// keys end with the plane index; for example, index 2 stores POW under
			// "_attribute_POW2".
			PlayerPrefs.SetInt("_attribute_DEF" + PlaneMaster.Index, PlaneMaster._attribute[PlaneMaster.Index].DEF);
			PlayerPrefs.SetInt("_attribute_DEX" + PlaneMaster.Index, PlaneMaster._attribute[PlaneMaster.Index].DEX);
			PlayerPrefs.SetInt("_attribute_POW" + PlaneMaster.Index, PlaneMaster._attribute[PlaneMaster.Index].POW);
			PlayerPrefs.SetInt("_attribute_damage" + PlaneMaster.Index, PlaneMaster._attribute[PlaneMaster.Index].DAMAGE);
			PlayerPrefs.SetInt("SkillElectronicInterference", PlaneMaster.SkillElectronicInterference);
			PlayerPrefs.SetInt("SkillFission", PlaneMaster.SkillFission);
			PlayerPrefs.SetInt("SkillSelfHealing", PlaneMaster.SkillSelfHealing);
			PlayerPrefs.SetInt("SkillShield", PlaneMaster.SkillShield);
            Master.gameState = preGameState;
			CancelInvoke();
			CommunityInsUnity.Instance.CommitConsumeScore(getCosumeInfo(2, 2));
        }
        else if (chargeState == PaymentResultCode.PAYMENT_FAILED)
        {
			Master.gameState = preGameState;
            CancelInvoke();
        }
        else if (chargeState == PaymentResultCode.PAYMENT_NORESULT)
        {
            Debug.Log("ChargePoint1 ChargeResult=NORESULT");
        }
        else
        {
            Debug.Log("ChargePoint1 ChargeResult=ORTHER_CODE");
			Master.gameState = preGameState;
            CancelInvoke();
        }
    }
	
	//购买技能点出现的支付
	public void PayBuySkill(){
		// If the game is not activated and the version is 4 or 6, the activation panel is shown
		// and no charge is started.
		if(PlaneMaster.isActiveGame == 0)
		{
			if(Master.GameVersion == 4 || Master.GameVersion == 6){
				NGUIManager.self.DisplayActiveGameUI();
				return;
			}
		}
		preGameState = Master.gameState;
		Master.gameState = GameState.Pay;
        PaymentSDK.getInstance.doCharge(getChargeCode());
		InvokeRepeating("BuySkillResult", 0.2f, 0.5f);
	}
	
	//获取
	public int getChargeCode(){
		// Maps BuySkill.skillId to a charge code: 1 to 4, 2 to 6, 3 to 5, and 4 to 3.
		switch(BuySkill.skillId)
		{
			case 1:
				chargeCode = 4;
				break;
			case 2:
				chargeCode = 6;
				break;
			case 3:
				chargeCode = 5;
				break;
			case 4:
				chargeCode = 3;
				break;
		}
		return chargeCode;
	}
	public void BuySkillResult(){
        Debug.Log("BuySkillResult");
		// The code is recomputed from BuySkill.skillId on every poll, so it must not change while
		// a skill purchase is pending.
		int chargeState = PaymentSDK.getInstance.getResult(getChargeCode());
        if (chargeState == PaymentResultCode.PAYMENT_SUCCESS)
        {
			// Each skill pack adds 5 uses of the chosen skill. The numbering follows the same
			// skillId mapping as getChargeCode.
			switch(BuySkill.skillId)
			{
				case 1:
					PlaneMaster.SkillElectronicNum += 5;
					break;
				case 2:
					PlaneMaster.SkillFissionNum += 5;
					break;
				case 3:
					PlaneMaster.SkillSelfHealingNum += 5;
					break;
				case 4:
					PlaneMaster.SkillShieldNum += 5;
					break;
			}
			Save.savePlayerDate();
			CancelInvoke();
			// Success and failure both return to Running and the in-game UI instead of restoring
			// preGameState. Only an unexpected code restores it.
			Master.gameState = GameState.Running;
			UIManager.UIStated = UIState.GameRun;
			CommunityInsUnity.Instance.CommitConsumeScore(getCosumeInfo(getChargeCode(), 2));
        }
        else if (chargeState == PaymentResultCode.PAYMENT_FAILED)
        {

			CancelInvoke();
			Master.gameState = GameState.Running;
			UIManager.UIStated = UIState.GameRun;
            Debug.Log("ChargePoint1 ChargeResult=PAYMENT_FAILED");
        }
        else if (chargeState == PaymentResultCode.PAYMENT_NORESULT)
        {
            Debug.Log("ChargePoint1 ChargeResult=NORESULT");
        }
        else
        {
            Debug.Log("ChargePoint1 ChargeResult=ORTHER_CODE" + chargeState);
			Master.gameState = preGameState;
            CancelInvoke();
        }
	}
	
	public void PayBuyLife(){
		preGameState = Master.gameState;
		Master.gameState = GameState.Pay;
		PaymentSDK.getInstance.doCharge(10);
        InvokeRepeating("PayBuyLifeResult", 0.2f, 0.5f);
	}
	
	private void PayBuyLifeResult(){
		int chargeState = PaymentSDK.getInstance.getResult(10);
		print("ChargePoint1 ChargeResult=ORTHER_CODE" + chargeState);
		if(chargeState == PaymentResultCode.PAYMENT_SUCCESS)
        {
            // The revive panel to hide depends on endless mode. Version 8 also hides
            // NewConfirmReviveUI outside endless mode.
            if (PlaneMaster.isInfinity)
            {
                NGUIManager.self.HidePanel(NGUIManager.self.ConfirmReviveUI);
            }
            else
            {
                NGUIManager.self.HidePanel(NGUIManager.self.BuyPlaneLifeUI);
				if(Master.GameVersion == 8)
                	NGUIManager.self.HidePanel(NGUIManager.self.NewConfirmReviveUI);
            }
			PlaneMaster.Life = 2;
			PlaneMaster.Health = PlaneMaster.MAXHEALTH;
			PlaneSkill.coolDown = 0;
			PlaneMaster.PlaneBirth();
			UIManager.UIStated = UIState.GameRun;
			Master.gameState = GameState.Running;
			CancelInvoke();
			CommunityInsUnity.Instance.CommitConsumeScore(getCosumeInfo(10, 2));
			// Extra reward in version 8 outside endless mode: revive invincibility with a shield,
			// 500 money and two electronic skill uses.
			if(Master.GameVersion == 8 && !PlaneMaster.isInfinity){
				PlaneMaster.isReviveInvincible = true;
				PlaneMaster.Shield();
				PlaneMaster.Money += 500;
				PlaneMaster.SkillElectronicNum += 2;
			}
		}
		else if(chargeState == PaymentResultCode.PAYMENT_FAILED)
        {
			// A failed revive ends the run. It shows the mission-failed panel, sets GameOver and
			// loads the LevelNull scene.
			CancelInvoke();
			NGUIManager.self.DisplayMissionFailed();
			Master.gameState = GameState.GameOver;
			Application.LoadLevel("LevelNull");
		}	
		else if(chargeState != PaymentResultCode.PAYMENT_NORESULT)
		{
			Master.gameState = preGameState;
			CancelInvoke();
		}
	}
	//支付买一条命
	public void PayBuyLifeOnMissionFailed()
	{
		// Unlike the other starters, this one neither saves preGameState nor sets Pay, so its
		// failure branches restore whatever state an earlier purchase saved.
		PaymentSDK.getInstance.doCharge(1);
        InvokeRepeating("PayBuyLifeOnMissionFailedResult", 0.2f, 0.5f);
	}
	public void PayBuyLifeOnMissionFailedResult()
	{
		int chargeState = PaymentSDK.getInstance.getResult(1);
        if (chargeState == PaymentResultCode.PAYMENT_SUCCESS)
        {
			NGUIManager.self.HidePanel(NGUIManager.self.NewMissionFailedUI);
			CancelInvoke();
            Debug.Log("ChargePoint1 ChargeResult=PAYMENT_SUCCESS");
			// Success grants four of each skill, marks the game activated, saves, and revives the
			// plane with two lives and full health.
			PlaneMaster.SkillElectronicNum += 4;
			PlaneMaster.SkillFissionNum += 4;
			PlaneMaster.SkillSelfHealingNum += 4;
			PlaneMaster.SkillShieldNum += 4;
			PlaneMaster.isActiveGame = 1;
			Save.savePlayerDate();
			PlaneMaster.Life = 2;
			PlaneMaster.Health = PlaneMaster.MAXHEALTH;
			PlaneMaster.PlaneBirth();
			NGUIManager.self.DisplayGameRunUI();
			Master.gameState = GameState.Running;
			CommunityInsUnity.Instance.CommitConsumeScore(getCosumeInfo(1, 4));
        }
        else if (chargeState == PaymentResultCode.PAYMENT_FAILED)
        {
			Master.gameState = preGameState;
			CancelInvoke();
        }
        else if (chargeState == PaymentResultCode.PAYMENT_NORESULT)
        {
            Debug.Log("ChargePoint1 ChargeResult=NORESULT");
        }
        else
        {
            Debug.Log("ChargePoint1 ChargeResult=ORTHER_CODE");
			Master.gameState = preGameState;
            CancelInvoke();
        }
	}
	
	//购买全技能5个
	public void BuyEverySkill5()
	{
        preGameState = Master.gameState;
		Master.gameState = GameState.Pay;
		PaymentSDK.getInstance.doCharge(11);
        InvokeRepeating("BuyEverySkill5Result", 0.2f, 0.5f);
	}
	
	public void BuyEverySkill5Result()
	{
		int chargeState = PaymentSDK.getInstance.getResult(11);
        if (chargeState == PaymentResultCode.PAYMENT_SUCCESS)
        {
			NGUIManager.self.DisplayBoxPromotUI(false);
			CancelInvoke();
            Debug.Log("ChargePoint1 ChargeResult=PAYMENT_SUCCESS");
			PlaneMaster.SkillElectronicNum += 5;
			PlaneMaster.SkillFissionNum += 5;
			PlaneMaster.SkillSelfHealingNum += 5;
			PlaneMaster.SkillShieldNum += 5;
			Save.savePlayerDate();
			// gameState is set back to Running only when the purchase was made from the in-game
			// UI. No branch of this method restores preGameState.
			if(UIManager.UIStated == UIState.GameRun){
				NGUIManager.self.DisplayGameRunUI();
				Master.gameState = GameState.Running;
			}
			CommunityInsUnity.Instance.CommitConsumeScore(getCosumeInfo(1, 4));
        }
        else if (chargeState == PaymentResultCode.PAYMENT_FAILED)
        {
			
			CancelInvoke();
        }
        else if (chargeState == PaymentResultCode.PAYMENT_NORESULT)
        {
            Debug.Log("ChargePoint1 ChargeResult=NORESULT");
        }
        else
        {
            Debug.Log("ChargePoint1 ChargeResult=ORTHER_CODE");
			CancelInvoke();
        }
	}
	
	//购买4种技能升级5
	public void PayOneKeyEnhance()
	{
		PaymentSDK.getInstance.doCharge(12);
		preGameState = Master.gameState;
		Master.gameState = GameState.Pay;
		InvokeRepeating("PayOneKeyEnhanceResult", 0.2f, 0.5f);
	}
	
	public void PayOneKeyEnhanceResult()
	{
		int chargeState = PaymentSDK.getInstance.getResult(12);
        if (chargeState == PaymentResultCode.PAYMENT_SUCCESS)
        {
			CancelInvoke();
            Debug.Log("ChargePoint1 ChargeResult=PAYMENT_SUCCESS");
			// Page 1 raises the four skills; any other page raises the current plane's three
			// attributes. Each goes up by 2, capped at 5, so a level of 4 becomes 5 and a level of
			// 2 becomes 4.
			if(ShopUI.curPage == 1)
			{
				PlaneMaster.SkillShield = Mathf.Min(PlaneMaster.SkillShield + 2, 5);
				PlaneMaster.SkillElectronicInterference = Mathf.Min(PlaneMaster.SkillElectronicInterference + 2, 5);
				PlaneMaster.SkillFission = Mathf.Min(PlaneMaster.SkillFission + 2, 5);
				PlaneMaster.SkillSelfHealing = Mathf.Min(PlaneMaster.SkillSelfHealing + 2, 5);
			}else{
				PlaneMaster._attribute[PlaneMaster.Index].POW = Mathf.Min(PlaneMaster._attribute[PlaneMaster.Index].POW + 2, 5);
				PlaneMaster._attribute[PlaneMaster.Index].DEX = Mathf.Min(PlaneMaster._attribute[PlaneMaster.Index].DEX + 2, 5);
				PlaneMaster._attribute[PlaneMaster.Index].DEF = Mathf.Min(PlaneMaster._attribute[PlaneMaster.Index].DEF + 2, 5);
			}
			Master.gameState = preGameState;
			Save.savePlayerDate();
			CommunityInsUnity.Instance.CommitConsumeScore(getCosumeInfo(1, 4));
        }
        else if (chargeState == PaymentResultCode.PAYMENT_FAILED)
        {
			Master.gameState = preGameState;
			CancelInvoke();
        }
        else if (chargeState == PaymentResultCode.PAYMENT_NORESULT)
        {
            Debug.Log("ChargePoint1 ChargeResult=NORESULT");
        }
        else
        {
			Master.gameState = preGameState;
            Debug.Log("ChargePoint1 ChargeResult=ORTHER_CODE");
            CancelInvoke();
        }
	}
	
	//购买飞机
	public void PayBuyPlane(){
		preGameState = Master.gameState;
		Master.gameState = GameState.Pay;
		// The charge code is curPlane + 5; for example, plane 2 charges code 7. UNPlaneBuy is
		// zero-based, so the same purchase is stored at index 1.
		PaymentSDK.getInstance.doCharge(ChoosePlanePanel.curPlane + 5);
        InvokeRepeating("PayBuyPlaneResult", 0.2f, 0.5f);
	}
	
	private void PayBuyPlaneResult(){
		// The code is recomputed from ChoosePlanePanel.curPlane on every poll, so the selected
		// plane must stay the same until the result arrives.
		int chargeState = PaymentSDK.getInstance.getResult(ChoosePlanePanel.curPlane + 5);
        if (chargeState == PaymentResultCode.PAYMENT_SUCCESS)
        {
            Debug.Log("ChargePoint1 ChargeResult=PAYMENT_SUCCESS");
			PlaneMaster.UNPlaneBuy[ChoosePlanePanel.curPlane - 1] = 1;
			ChoosePlanePanel.AddItemGift(ChoosePlanePanel.curPlane - 1);
			PlayerPrefs.SetInt("UNPlaneBuy" + (ChoosePlanePanel.curPlane - 1), 1);
			Save.getPlaneLuck();
			PlaneMaster.promptPlaneLuck = 0;
			Master.gameState = preGameState;
			CancelInvoke();
			CommunityInsUnity.Instance.CommitConsumeScore(getCosumeInfo(ChoosePlanePanel.curPlane + 5, 2));
        }
        else if (chargeState == PaymentResultCode.PAYMENT_FAILED)
        {
			Master.gameState = preGameState;
			CancelInvoke();
        }
        else if (chargeState == PaymentResultCode.PAYMENT_NORESULT)
        {
            Debug.Log("ChargePoint1 ChargeResult=NORESULT");
        }
        else
        {
            Debug.Log("ChargePoint1 ChargeResult=ORTHER_CODE");
			Master.gameState = preGameState;
            CancelInvoke();
        }
	}
	
	//买点
	public void PayBuyCoin(){
		preGameState = Master.gameState;
		Master.gameState = GameState.Pay;
		PaymentSDK.getInstance.doCharge(4);
		InvokeRepeating("PayBuyCoinResult", 0.2f, 0.5f);
	}
	
	private void PayBuyCoinResult(){
		int chargeState = PaymentSDK.getInstance.getResult(4);
        if (chargeState == PaymentResultCode.PAYMENT_SUCCESS)
        {
			// The coin pack adds 2000 money and five uses of the second electronic skill counter,
			// then saves.
			PlaneMaster.Money += 2000;
			PlaneMaster.skillElectronicNum2 += 5;
			Save.savePlayerDate();
			Master.gameState = preGameState;
			CancelInvoke();
			CommunityInsUnity.Instance.CommitConsumeScore(getCosumeInfo(4, 2));
        }
        else if (chargeState == PaymentResultCode.PAYMENT_FAILED)
        {
			Master.gameState = preGameState;
			CancelInvoke();
        }
        else if (chargeState == PaymentResultCode.PAYMENT_NORESULT)
        {
            Debug.Log("ChargePoint1 ChargeResult=NORESULT");
        }
        else
        {
            Debug.Log("ChargePoint1 ChargeResult=ORTHER_CODE");
			Master.gameState = preGameState;
            CancelInvoke();
        }
	}

   public string getCosumeInfo(int chargeCode, int money)
	{
		// Defaults are activityId -1 and level 0. In an activity or endless mode the current room
		// id is reported; otherwise the current level index is.
		int activityId = -1;
		int level = 0;
		if(PlaneMaster.isInActivity || PlaneMaster.isInfinity)
		{
			activityId = ActivityRooms.CurRoomInfo.id;
		}else{
			level = UIManager._levelIndex;
		}
		// Charge code 1 always reports ActiveId as the activityId, replacing the room id or -1.
		if(chargeCode == 1){
			activityId = ActiveId;
		}
		string pubkey = PaymentSDK.getInstance.getpubkey();
		// Built by string concatenation. For example, code 4 and money 2 on level 3 outside
		// activities gives {"chargeCode":4,"activityId":-1,"money":2,"level":3,"singing":…}, with
		// the public key appended unchanged.
		string jsonStr = "{\"chargeCode\":" + chargeCode + ",\"activityId\":" + activityId + ",\"money\":" + money + ",\"level\":" + level + ",\"singing\":" + pubkey + "}";
		print("json:" + jsonStr);
		return jsonStr;
	}
}
