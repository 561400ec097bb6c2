/*
 * Confirmation panel whose message comes from SetUp; confirming hides it and starts the coin
 * payment, and cancelling only hides it.
 */
using UnityEngine;

public class ChargeCoinUI : MonoBehaviour {
	public UILabel content;

	// Use this for initialization
	void Start () {
	
	}
	
	public void SetUp (string str) {
		content.text = str;
	}
	
	private void OnCancel() {
		NGUIManager.self.HidePanel(gameObject);
	}
	
	private void OnSure() {
		NGUIManager.self.HidePanel(gameObject);
		PaymentManager.getInstance.PayBuyCoin();
	}
}
