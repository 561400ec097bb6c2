/*
 * Handles the three choices on the mission-failed panel. Returning to the menu resets the state to
 * Ready and loads the LevelNull scene. Retrying resets and reloads player data behind the loading
 * panel. Buying an extra life sets ActiveId 106 and hands off to PaymentManager.
 */
using UnityEngine;

public class MissionFailedUI : MonoBehaviour 
{
	
	public void OnMainMenu()
	{
		NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);
		NGUIManager.self.HidePanel(NGUIManager.self.MissionFailedUI);
		NGUIManager.self.DisplayMainMenuUI();
		Master.gameState = GameState.Ready;
		Application.LoadLevel("LevelNull");
	}
	
	public void OnResume()
	{
		NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);
		NGUIManager.self.HidePanel(NGUIManager.self.MissionFailedUI);
		NGUIManager.self.DisplayLoadingLevelUI();
		PlaneMaster.NewPlayerData();
		Save.getPlayerDate();
	}
	
	void OnBuy(){
		PaymentManager.ActiveId = 106;
		PaymentManager.getInstance.PayBuyLifeOnMissionFailed();
	}
}
