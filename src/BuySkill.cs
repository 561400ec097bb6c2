/*
 * Purchase prompt for one of four skills, chosen by the static skillId (1 to 4). Buying opens the
 * activation UI when isActiveGame is 0 or GameVersion is 6, otherwise it starts payment and hides
 * the panel. A successful result adds five to the chosen skill count and resumes the game.
 */
using UnityEngine;

public class BuySkill : MonoBehaviour {
	public static int skillId;
	public UILabel info;
	
	// Update is called once per frame
	void Update () {
		// Any skillId outside 1 to 4 leaves the label text as it was.
		switch(skillId) {
		case 1:
			info.text = "\"致命打击\"不足，\n是否购买？";
			break;
		case 2:
			info.text = "\"分裂\"不足，\n是否购买？";
			break;
		case 3:
			info.text = "\"油箱\"不足，\n是否购买？";
			break;
		case 4: 
			info.text = "\"防护盾\"不足，\n是否购买？";
			break;
		default: 
			break;
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			OnCancel();
		}
	}
	
	private void OnBuy() {
		if(PlaneMaster.isActiveGame == 0 || Master.GameVersion == 6) {
			NGUIManager.self.DisplayActiveGameUI();
		} else {
			PaymentManager.getInstance.PayBuySkill(); //开始调用支付
			NGUIManager.self.HidePanel(gameObject);
		}
	}
	
	private void OnBuyResult() {
		int result = PaymentSDK.getInstance.getResult(3);
		// Result -1 is the only case that keeps pending invocations on this component scheduled;
		// every other result calls CancelInvoke.
		if (result == 1) { //充值成功！
			Debug.Log("ChargePoint1 ChargeResult=SUCCESS");
			CancelInvoke();
			OnBuySuccess();
		}else if (result == 2) { //充值失败！
			Debug.Log("ChargePoint1 ChargeResult=FAILED");
			CancelInvoke();
		}else if (result == -1) {
			Debug.Log("ChargePoint1 ChargeResult=NORESULT");
		}else {
			Debug.Log("ChargePoint1 ChargeResult=ORTHER_CODE");
			CancelInvoke();
		}
	}
	
	private void OnBuySuccess() {
		switch(skillId) {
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
		default: 
			break;
		}
		NGUIManager.self.HidePanel(gameObject);
		Master.gameState = GameState.Running;
		UIManager.UIStated = UIState.GameRun;
	}
	
	private void OnCancel() {
		NGUIManager.self.HidePanel(gameObject);
		UIManager.UIStated = UIState.GameRun;
		// Clearing skillId makes later Update calls leave the label unchanged until a new id is
		// set.
		skillId = 0;
		Master.gameState = GameState.Running;
	}
}
