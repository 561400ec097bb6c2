/*
 * Extra-life purchase panel: buying opens the activation UI when PlaneMaster.isActiveGame is 0
 * under GameVersion 6, otherwise starts payment; cancelling ends the run and loads LevelNull.
 */
using UnityEngine;

public class BuyPlaneLife : MonoBehaviour {
	public UILabel info;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnBuy() {
		if(PlaneMaster.isActiveGame == 0 && Master.GameVersion == 6) {
			NGUIManager.self.DisplayActiveGameUI();
		} else {
			PaymentManager.getInstance.PayBuyLife(); //开始调用支付
		}
	}
	
	private void OnCancel() {
		NGUIManager.self.HidePanel(gameObject);
		UIManager.UIStated = UIState.GameOver;
		NGUIManager.self.DisplayMissionFailed();
		Master.gameState = GameState.GameOver;
		Application.LoadLevel("LevelNull");
	}
}
