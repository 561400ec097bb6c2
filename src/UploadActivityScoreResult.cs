/*
 * Result panel for activity score uploads; each time it is enabled it shows
 * PlaneMaster.TotalScores. Replay hides this panel and the game UI, loads the LevelNull scene and
 * shows the activity rooms UI. Cancel also resets the game state, saves player data and clears the
 * infinity flags before showing level selection.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 活动积分上传结果界面
/// </summary>
public class UploadActivityScoreResult : MonoBehaviour {

    public UILabel score;
    void Start()
    {
    }

    public void SetUp(string msg)
    {
        
    }

    void OnEnable()
    {
        score.text = PlaneMaster.TotalScores.ToString();
    }    
    
    //重玩一次
    void Replay()
    {
        NGUIManager.self.HidePanel(gameObject);
        NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);

        Application.LoadLevel("LevelNull");
        NGUIManager.self.DisplayActivityRoomsUI();
        UIManager.UIStated = UIState.ActivityRooms;
    }

    //回到主界面
    void Cancel()
    {
        NGUIManager.self.HidePanel(gameObject);
        NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);

        Master.gameState = GameState.Ready;
        // TotalScores is restored from currentScores ahead of the save call and the player data
        // reset below.
        PlaneMaster.TotalScores = PlaneMaster.currentScores;
        Save.savePlayerDate();
        Application.LoadLevel("LevelNull");
        PlaneMaster.isInfinity = false;
        PlaneMaster.NewPlayerData();
        NGUIManager.startInfinity = false;
        Save.getLevelStar();
        UIManager.UIStated = UIState.SelectLevel;
        PlaneSkill.coolDown = 0;
        NGUIManager.self.DisplayChooseLevels();
    }
}
