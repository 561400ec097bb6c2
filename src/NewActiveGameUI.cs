/*
 * Cancel only hides the panel. Confirm closes level select, the main menu and the panel itself,
 * turns on infinity mode, opens activity rooms and records action 106.
 */
using UnityEngine;

public class NewActiveGameUI : MonoBehaviour
{ 
    private void OnCancel()
    {
        NGUIManager.self.HidePanel(gameObject);
    }
    private void OnSure()
    {
        
        NGUIManager.self.HidePanel(NGUIManager.self.ChooseLevelUI);
        NGUIManager.self.HidePanel(NGUIManager.self.MainMenuUI);
        NGUIManager.self.HidePanel(gameObject);
        PlaneMaster.isInfinity = true;
        NGUIManager.self.DisplayActivityRoomsUI();
        CommunityInsUnity.Instance.recordPlayerAction(106);
    }
}
