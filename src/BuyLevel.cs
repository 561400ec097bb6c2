using UnityEngine;

public class BuyLevel : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Hides the panel and returns to level selection before payment starts, so the purchase flow
	/// runs from the level screen.
	/// </summary>
	private void OnBuy() {
		NGUIManager.self.HidePanel(gameObject);
		UIManager.UIStated = UIState.SelectLevel;
		PaymentManager.getInstance.BuyLevel(); //开始调用支付
	}
	
	private void OnCancel() {
		NGUIManager.self.HidePanel(gameObject);
		UIManager.UIStated = UIState.SelectLevel;
	}
}
