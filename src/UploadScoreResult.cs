/*
 * Result panel shown after a score upload. Each time it is enabled it fills the current score,
 * rank and best score from PlaneMaster and InfinityLevel, and plays the newRecord animation when a
 * new record was flagged. Start runs GetAwardIcon once; that method fetches a JSON list of award
 * image URLs and starts one setAwardTexture download for each of the item1 to item3 children of
 * awardList. Replay goes to the activity rooms, Cancel resets and saves before level selection,
 * and Share passes the best score to CommunityInsUnity's share page.
 */
using UnityEngine;
using System.Collections;

using LitJson;

/// <summary>
/// 积分上传结果界面
/// </summary>
public class UploadScoreResult : MonoBehaviour {

    public UILabel curScore;                //当前积分
    public UILabel highScore;               //最高分
    /// <summary>
    /// Parsed JSON array of award image URLs; only its first three entries are used.
    /// </summary>
    JsonData awardUrls;//获得的奖励
    public Transform awardList;             //所有的奖励

    //我在世界排名那
    public UILabel rank;                    //获得的排名

    //排名动画
    public GameObject animSprite;

    //玩家头像 
    public TextMesh myName;

    void Start()
    {
        StartCoroutine("GetAwardIcon");
    }

    public void SetUp(string msg)
    {

    }

    void OnEnable()
    {
        curScore.text = PlaneMaster.TotalScores.ToString();
        rank.text = InfinityLevel.myRank.ToString();
        highScore.text = InfinityLevel.myScore.ToString();

        print("AccountManager.myNameStr:" + AccountManager.myNameStr);

        // Plays only when a record was flagged and the clip is still at time 0; in any other case,
        // including a record whose clip time is not 0, the clip is rewound and sampled so it shows
        // its first frame.
        if (InfinityLevel.NewRecord && animSprite.animation["newRecord"].time == 0)
        {                             //突破历史最高纪录
            print("InfinityLevel.NewRecord = true ");
            animSprite.animation.Play(); 
        }
        else
        {
            print("InfinityLevel.NewRecord = false ");
            animSprite.animation["newRecord"].time = 0;
            animSprite.animation.Sample();
        }
    }

    /// <summary>
    /// Downloads the image at myNameUrl and, on success, stores it in InfinityLevel.myName and puts
    /// it on the myName text mesh's material.
    /// </summary>
    IEnumerator LoadMyNameTexture()
    {
        WWW rerquest = new WWW(InfinityLevel.myNameUrl);
        yield return rerquest;
        if (rerquest.error == null)
        {
            InfinityLevel.myName = rerquest.texture;
            myName.renderer.material.mainTexture = rerquest.texture;
        }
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

    IEnumerator GetAwardIcon()
    {
        WWW request = new WWW(NetworkManager.AwardIconUrl);
        yield return request;

        StopCoroutine("GetNotice");
        if (request.error == null)
        {
            print(request.text);
            awardUrls = JsonMapper.ToObject(request.text);
            // Mathf.Min caps the loop at three to match item1 to item3; a list of five URLs fills
            // only three slots, and a shorter list leaves the remaining slots untouched.
            for (int i = 0; i < Mathf.Min(awardUrls.Count,3); i++)
            {
                Debug.Log("award = " + awardUrls[i]);
                // i + 1 maps index 0 to child item1; each download runs as its own coroutine, so
                // icons appear in whatever order their requests finish.
                StartCoroutine(setAwardTexture(awardList.FindChild("item" + (i + 1)).gameObject, awardUrls[i].ToString()));
            }
        }

    }

    IEnumerator setAwardTexture(GameObject target, string url)
    {
        WWW rerquest = new WWW(url);

        yield return rerquest;

        if (rerquest.error == null)
        {
            // The renderer is shown only after a successful download and hidden on error, so a
            // failed URL leaves its slot blank.
            target.renderer.enabled = true;
            target.renderer.material.mainTexture = rerquest.texture;
        }
        else
        {
            print(rerquest.error);
            target.renderer.enabled = false;
        }

    }

    public void Share()
    {
        CommunityInsUnity.Instance.showSharePage(InfinityLevel.myScore);
    }

}
