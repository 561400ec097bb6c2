/*
 * Confirmation dialog that leaves the activity rooms for level mode. Confirming turns off infinity
 * play, reloads the firstRun flag (0 when unset) and resets player data and skill cooldown. It
 * then loads level stars and opens the level chooser.
 */
using UnityEngine;

public class GotoLevelMode : MonoBehaviour {
	public UILabel info;
    
    public void SetUp(string str)
    {
        info.text = str;    
    }

    void OnCancel()
    {
        NGUIManager.self.HidePanel(gameObject);
    }

    void OnSure()
    {
        NGUIManager.self.HidePanel(gameObject);
        NGUIManager.self.HidePanel(NGUIManager.self.ActivityRoomsUI);
       
        PlaneMaster.isInfinity = false;
        UIManager.firstRun = PlayerPrefs.GetInt("firstRun", 0);
        PlaneMaster.NewPlayerData();
       
       
        NGUIManager.startInfinity = false;
        Save.getLevelStar();

        UIManager.UIStated = UIState.SelectLevel;         
       
        PlaneSkill.coolDown = 0;
        NGUIManager.self.DisplayChooseLevels();

    }
}
