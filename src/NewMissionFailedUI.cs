/*
 * Handles the buttons on the failure screen. Main menu hides the HUD and this panel, reopens the
 * menu, sets Ready and loads LevelNull. Resume hides both, shows the loading panel and reloads the
 * player data. Buy sets ActiveId to 106 before the life purchase.
 */
using UnityEngine;

public class NewMissionFailedUI : MonoBehaviour {
	
    public void OnMainMenu()
    {
        NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);
        NGUIManager.self.HidePanel(NGUIManager.self.NewMissionFailedUI);
        NGUIManager.self.DisplayMainMenuUI();
        Master.gameState = GameState.Ready;
        Application.LoadLevel("LevelNull");      
    }
    public void OnResume()
    {
       
        NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);
        NGUIManager.self.HidePanel(NGUIManager.self.NewMissionFailedUI);
        NGUIManager.self.DisplayLoadingLevelUI();
        PlaneMaster.NewPlayerData();
        Save.getPlayerDate();
    }
    void OnBuy()
    {
        PaymentManager.ActiveId = 106;
        PaymentManager.getInstance.PayBuyLifeOnMissionFailed();
    }
    
        
}
