/*
 * Score upload panel: each time it is enabled it shows TotalScores, updates the stored infinity
 * high score and the NewRecord flag, and submits the score through CommunityInsUnity. The public
 * SetMyrankData takes the JSON reply and parses its status. Status 1 stores the player's rank data
 * and hands over to the activity or the normal result panel. Any other status shows an error and
 * reveals the retry button, and RetryUpload submits the score again.
 */
using UnityEngine;
using System.Collections;
using LitJson;

using System.Collections.Generic;

/// <summary>
/// 积分上传请求界面
/// </summary>
public class UploadScoreUI : MonoBehaviour {

    public UILabel score;
    public UILabel info;
    public UIButton uploadBtn;      //上传失败重新上传按钮

    /// <summary>
    /// Static handle to the last instance that ran Start; it stays null until then.
    /// </summary>
    public static UploadScoreUI self;
    /// <summary>
    /// Drives the retry button in Update, which re-applies its active state every frame; only a
    /// failed status in SetMyrankData sets it to true.
    /// </summary>
    private bool showUpload = false;

    void Start()
    {
        self = this;
    }

    void OnEnable()
    {
        info.text = "正在获取你的排行信息.\n请稍后...";
        showUpload = false;
        score.text = PlaneMaster.TotalScores.ToString();
        StartCoroutine("Upload");
    }

    void Update()
    {
        if (showUpload)
        {
            uploadBtn.gameObject.SetActiveRecursively(true);
        }
        else
        {
            uploadBtn.gameObject.SetActiveRecursively(false);
        }
    }

    IEnumerator Upload()
    {
        print("Upload:" + PlaneMaster.TotalScores + "," + PlaneMaster.InfinityHighScores + "," + PlaneMaster.leardBoardMinScore);
        // The test is strictly greater, so equalling the best score is not a record; e.g. 1200
        // over a stored 1000 saves 1200 and sets NewRecord, which UploadScoreResult reads to play
        // its animation.
        if (PlaneMaster.TotalScores > PlaneMaster.InfinityHighScores)
        {
            PlaneMaster.InfinityHighScores = PlaneMaster.TotalScores;
            Save.setInfinitLevelHighScore();
            InfinityLevel.NewRecord = true;
        }
        else
        {
            InfinityLevel.NewRecord = false;
        }

        CommunityInsUnity.Instance.CommitScore(PlaneMaster.TotalScores);

        StopCoroutine("Upload");
        yield return 0;        
    }


    /// <summary>
    /// Both result paths close the connecting indicator, the game UI and this panel before showing
    /// the result panel with the message.
    /// </summary>
    void ShowUploadResult(string msg)
    {
        NGUIManager.self.HideNetConneting();
        NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);
        NGUIManager.self.HidePanel(NGUIManager.self.UploadScoreUI);
        NGUIManager.self.DisplayUploadResult(msg);
    }

    void ShowUploadActivityResult(string msg)
    {        
        NGUIManager.self.HideNetConneting();
        NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);
        NGUIManager.self.HidePanel(NGUIManager.self.UploadScoreUI);
        NGUIManager.self.DisplayUploadActivityScoreResultUI(msg);
    }

    //重玩一次
    void Replay()
    {
        CancelInvoke("GetCommitScoreResult");
        NGUIManager.self.HidePanel(gameObject);
        NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);

        Application.LoadLevel("LevelNull");
        NGUIManager.self.DisplayLoadingLevelUI();
        UIManager.UIStated = UIState.Loading;

        // Unlike Cancel, Replay sets startInfinity and calls NewPlayerData after requesting the
        // scene load.
        NGUIManager.startInfinity = true;
        PlaneMaster.NewPlayerData();
    }

    //回到主界面
    void Cancel()
    {
        NGUIManager.self.HidePanel(gameObject);
        NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);

        NGUIManager.self.DisplayMainMenuUI();
        UIManager.UIStated = UIState.MainMenu;
        Master.gameState = GameState.Ready;
        PlaneMaster.TotalScores = PlaneMaster.currentScores;
        PlaneMaster.isInfinity = false;
        Save.savePlayerDate();

        Application.LoadLevel("LevelNull");
    }

    //请求上传
    void RetryUpload()
    {
        info.text = "正在上传积分...\n请稍后...";
        showUpload = false;
        CommunityInsUnity.Instance.CommitScore(PlaneMaster.TotalScores);
    }
            
    public void SetMyrankData(string data)
    {
        print("SetMyrankData:" + data);        
        JsonData jd = JsonMapper.ToObject(data);
        // A non-numeric status throws FormatException here, before any panel changes.
        int status = int.Parse(jd["status"].ToString());
        //上传成功
        if (status == 1)
        {
            JsonData jdData = jd["data"];

            // Activity uploads skip the rank parsing and pass the whole data object on as JSON
            // text.
            if (PlaneMaster.isInActivity)
            {
                ShowUploadActivityResult(jdData.ToJson());
            }
            else
            {
                JsonData jdMyRank = jdData["myrank"];

                // The object cast compares the reference directly; an empty myrank leaves the
                // previous rank, score and name URL in InfinityLevel.
                if ((object)jdMyRank != null && jdMyRank.Count > 0)
                {
                    InfinityLevel.myRank = int.Parse(jdMyRank["rank"].ToString());
                    InfinityLevel.myScore = int.Parse(jdMyRank["score"].ToString());
                    // The uid is appended as text, e.g. uid 42 gives NameUrl followed by "42".
                    InfinityLevel.myNameUrl = NetworkManager.NameUrl + jdMyRank["uid"].ToString();
                }
                ShowUploadResult(jdData.ToJson());
            }
        }        
        else//上传失败
        {
            // The panel stays open, and Update shows the retry button on the next frame.
            info.text = "上传积分失败,请检查网络连接后重新上传!";
            showUpload = true;
        }
    }
}
