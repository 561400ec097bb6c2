/*
 * Popup buttons: closing resumes the game and hides the popup, and buying sets payment id 107
 * before starting the purchase.
 */
using UnityEngine;

public class BoxPromotUI : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	void OnClose()
	{
		Master.gameState = GameState.Running;
		NGUIManager.self.DisplayBoxPromotUI(false);
	}
	
	void OnBuy()
	{
		PaymentManager.ActiveId = 107;
		PaymentManager.getInstance.BuyEverySkill5();
	}
}
