/*
 * In-game quit confirmation: cancelling resumes the run, while confirming hides the game UI, saves
 * integral and player data with TotalScores set to the current score, loads LevelNull and returns
 * to the main menu.
 */
using UnityEngine;

public class ComfirmMainMenu : MonoBehaviour {
	
	private void OnCancel() {
		UIManager.UIStated = UIState.GameRun;
		Master.gameState = GameState.Running;
		NGUIManager.self.HidePanel(gameObject);
	}
	
	private void OnSure() {
		NGUIManager.self.HidePanel(gameObject);
		NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);
		NGUIManager.self.DisplayMainMenuUI();
		UIManager.UIStated = UIState.MainMenu;
		Master.gameState = GameState.Ready;
		Save.setIntegral();
		PlaneMaster.TotalScores = PlaneMaster.currentScores;
		Save.savePlayerDate();
		Application.LoadLevel("LevelNull");
	}
}
