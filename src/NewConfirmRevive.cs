/*
 * Cancel ends the run as mission failed and loads LevelNull; confirm starts the life purchase
 * through PaymentManager.
 */
using UnityEngine;

public class NewConfirmRevive : MonoBehaviour
{
    private void OnCancel()
    {
        NGUIManager.self.HidePanel(gameObject);
        UIManager.UIStated = UIState.GameOver;
        NGUIManager.self.DisplayMissionFailed();
        Master.gameState = GameState.GameOver;
        Application.LoadLevel("LevelNull");
    }
    private void OnSure()
    {
        PaymentManager.getInstance.PayBuyLife();
    }
}
