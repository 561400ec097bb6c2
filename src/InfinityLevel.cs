/*
 * Drives the endless-mode leaderboard panel. OnEnable moves the UI camera off to the side and asks
 * the community bridge for the top 30 ranks, naming a callback for the reply. SetLeaderboardData
 * then parses that JSON, fills rows Item1..ItemN, hides the rows left over, stores the player's
 * own rank and score in statics, and moves the camera back. Start prepares each row once: it
 * clears the score, gives rows after the third a click handler for award page 4, and adds a cloned
 * TextMesh named "name" that later receives nicknames. Update counts down using the reply's start
 * and end times and keeps the player's own row showing the current name.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class InfinityLevel : MonoBehaviour {

    private static int awardId;
    /// <summary>
    /// Per-instance caches of downloaded textures, keyed by URL, so refilling the rows does not
    /// download the same image again.
    /// </summary>
    private Hashtable awardTexture = new Hashtable();
    private Hashtable nameTexture = new Hashtable();

    public static bool NewRecord = false;

    public UILabel rank;
    public UILabel score;
    public GameObject name;
    public Transform itemGrid;

    float startTime = 0;
    float endTime = 0;

    public UILabel log;
    public UILabel info;
    public UILabel hours;
    public UILabel mins;

    string MyNameUrl;

    public static InfinityLevel self;

    public static int highestScore = 0;
    public static int myRank;
    public static int myScore;
    public static Texture2D myName;
    public static int gameType = 1;
    public static int myTeamRank;
    public static int myTeamScore;
    public static string myTeamName;
    public TextMesh myNameTextMesh;
    public static string myNameUrl;

    public Camera viewUICamera;
    public TextMesh TDName;
    public static GameState preGameState;
    void Awake()
    {
        self = this;
    }

    private JsonData jdItems;

    // Use this for initialization
    void Start()
    {
        Transform t;

        // Rows must be named Item1 through ItemN, where N is childCount. A missing name makes
        // FindChild return null and the .transform access throws.
        for (int i = 1; i <= itemGrid.childCount; i++)
        {
            t = itemGrid.FindChild("Item" + i).transform;
            t.FindChild("Score").GetComponent<UILabel>().text = string.Empty;
            // Rows 1 to 3 get no handler here. Later rows send showAwardPage4 to the grid's
            // grandparent, and only if they do not already have a UIButtonMessage.
            if (i > 3)
            {
                if (t.gameObject.GetComponent<UIButtonMessage>() == null)
                {
                    t.gameObject.AddComponent<UIButtonMessage>();
                    t.gameObject.GetComponent<UIButtonMessage>().target = itemGrid.parent.parent.gameObject;
                    t.gameObject.GetComponent<UIButtonMessage>().functionName = "showAwardPage4";
                }
            }
            // The clone is named "name" so that SetLeaderboardData and Update can find it with
            // FindChild.
            TextMesh rowName = (TextMesh)Instantiate(TDName);
            rowName.transform.parent = t;
            rowName.transform.localPosition = new Vector3(118, 0, -20);
            rowName.transform.localScale = new Vector3(10, 10, 1);
            rowName.name = "name";

        }

        NGUIManager.self.ShowNetConneting("正在连接...");
    }
    void OnEnable()
    {
        viewUICamera.transform.localPosition = new Vector3(1000, 0, 0);
        // The returned string is ignored; the ranking data arrives through the named callback
        // instead.
        CommunityInsUnity.Instance.getRankDataByType(1, 30, "getCountryRankCallback");
    }
    // Update is called once per frame

    void Update()
    {

        // The countdown runs only once both times are non-zero. startTime advances by the elapsed
        // frame time, so endTime minus startTime is the remaining seconds. For example, 90061
        // seconds left shows 1 day, 1 hour and 1 minute.
        if (startTime != 0 && endTime != 0)
        {
            startTime += Time.deltaTime;
            int day = (int)(endTime - startTime) / 3600 / 24;
            int hour = (int)(endTime - startTime) / 3600 % 24;
            int min = (int)(endTime - startTime) / 60 % 60;
            info.text = "奖品发放倒计时：" + day + "天" + hour + "时" + min + "分";
        }
        myNameTextMesh.text = AccountManager.myNameStr;
        // The name is rewritten only when the player's rank falls inside the rows on screen.
        if (myRank > 0 && myRank <= itemGrid.childCount)
        {
            Transform t = itemGrid.FindChild("Item" + myRank).transform;
            t.FindChild("name").GetComponent<TextMesh>().text = AccountManager.myNameStr;
        }
        if (Input.GetKeyDown(KeyCode.Escape) && UIManager.UIStated == UIState.InfinityInfo)
        {
            HideInfinityLevelUI();
        }
    }
    IEnumerator setAwardTexture(GameObject target, string url)
    {
        // A cache hit assigns the texture without waiting and leaves renderer.enabled as it was.
        if (awardTexture.ContainsKey(url))
        {
            target.renderer.material.mainTexture = (Texture2D)awardTexture[url];
            print("containskey :" + url);
        }
        else
        {
            WWW rerquest = new WWW(url);
            yield return rerquest;
            if (rerquest.error == null)
            {
                target.renderer.enabled = true;
                target.renderer.material.mainTexture = rerquest.texture;
                // The key is checked again because another coroutine for the same URL may have
                // finished during the download.
                if (!awardTexture.ContainsKey(url))
                {
                    awardTexture.Add(url, rerquest.texture);
                }
                print("Add :" + url);

            }
            else
            {
                target.renderer.enabled = false;
            }
        }

    }
    IEnumerator setNameTexture(GameObject target, string url)
    {
        if (nameTexture.ContainsKey(url))
        {
            target.renderer.material.mainTexture = (Texture2D)nameTexture[url];
        }
        else
        {
            WWW rerquest = new WWW(url);
            yield return rerquest;
            if (rerquest.error == null)
            {
                target.renderer.enabled = true;
                target.renderer.material.mainTexture = rerquest.texture;
                if (!nameTexture.ContainsKey(url))
                {
                    nameTexture.Add(url, rerquest.texture);
                }

                // When the URL matches the player's own name URL, the texture is also stored in
                // the static myName, which GetMyNameTexture returns.
                if (MyNameUrl == url)
                {
                    myName = rerquest.texture;
                }
            }
            else
            {
                target.renderer.enabled = false;
            }
        }

    }
    public void SetLeaderboardData(string data)
    {
        // Moving the camera back to the origin shows the panel that OnEnable had moved away.
        viewUICamera.transform.localPosition = new Vector3(0, 0, 0);
        print("getRankData:" + data);
        JsonData jd = JsonMapper.ToObject(data);
        JsonData jdData = jd["data"];
        JsonData jdRank = jdData["rank"];
        Transform t;
        int i = 1;
        // Fills at most the smaller of the entry count and the row count. Rows are numbered from
        // 1, so row i reads entry i-1.
        for (i = 1; i <= Mathf.Min(jdRank.Count, itemGrid.childCount); i++)
        {
            print(jdRank.Count);

            t = itemGrid.FindChild("Item" + i).transform;
            // pigUrl and score are null-checked before use; nickname and ranking are read
            // directly.
            if (jdRank[i - 1]["pigUrl"] != null)
            {
                StartCoroutine(setAwardTexture(t.FindChild("Award").gameObject, (string)jdRank[i - 1]["pigUrl"]));
            }
            t.FindChild("name").GetComponent<TextMesh>().text = jdRank[i - 1]["nickname"].ToString();
            print("nickname:" + jdRank[i - 1]["nickname"].ToString());
            if (jdRank[i - 1]["score"] != null)
            {

                t.FindChild("Score").GetComponent<UILabel>().text = jdRank[i - 1]["score"].ToString();

            }
            t.FindChild("Rank").GetComponent<UILabel>().text = jdRank[i - 1]["ranking"].ToString();
        }
        // Rows after the reply's last entry, up to row 30, are deactivated together with their
        // children.
        for (i = jdRank.Count + 1; i <= 30; i++)
        {
            itemGrid.FindChild("Item" + i).gameObject.SetActiveRecursively(false);
        }
        JsonData jdMyRank = jdData["myrank"];
        if (jdMyRank != null && jdMyRank.Count > 0)
        {
            print("myRankJason:" + jdMyRank);
            rank.text = jdMyRank["rank"].ToString();
            score.text = jdMyRank["score"].ToString();
            // The player's name image URL is the NameUrl base with the uid appended.
            MyNameUrl = NetworkManager.NameUrl + jdMyRank["uid"].ToString();
            myRank = int.Parse(jdMyRank["rank"].ToString());
            myScore = int.Parse(jdMyRank["score"].ToString());
            AccountManager.myNameStr = jdMyRank["name"].ToString();
        }
        if (jdData["starttime"] != null)
        {
            // Casting JsonData to int requires these values to be JSON integers.
            startTime = (int)jdData["starttime"];
        }
        if (jdData["endtime"] != null)
        {
            endTime = (int)jdData["endtime"];
        }
        print("startTime:" + jdData["starttime"]);
        print("endtime:" + jdData["endtime"]);
    }

    public Texture2D GetMyNameTexture()
    {
        // Unity objects convert to false when null or destroyed, so in those cases the method
        // returns null.
        if (myName)
        {
            return myName;
        }
        return null;
    }
    /// <summary>
    /// 显示进入界面UI
    /// </summary>
    private void HideInfinityLevelUI()
    {
        // Returns to the activity rooms screen and clears the startInfinity flag.
        UIManager.UIStated = UIState.ActivityRooms;
        NGUIManager.self.HidePanel(gameObject);
        NGUIManager.self.DisplayActivityRoomsUI();
        NGUIManager.startInfinity = false;

    }

    /// <summary>
    /// 开始
    /// </summary>
    private void StartInfinityLevel()
    {
        NGUIManager.PreUIState = UIState.InfinityInfo;
        // Stops any scheduled invoke of "GetContryRankResult" on this component before leaving the
        // panel.
        CancelInvoke("GetContryRankResult");
        //判断是否需要进入关卡模式
        print("UIManager._levelIndex" + UIManager._levelIndex);
        // A positive level index goes straight to plane selection as a run outside any activity;
        // otherwise the level-mode confirmation is shown.
        if (UIManager._levelIndex > 0)
        {
            NGUIManager.self.HidePanel(gameObject);
            NGUIManager.startInfinity = true;
            PlaneMaster.isInActivity = false;
            NGUIManager.self.ShowPanel(NGUIManager.self.ChoosePlaneUI);
            UIManager.UIStated = UIState.SelectPlane;
        }
        else
        {
            //进入关卡模式选择界面
            NGUIManager.self.DisplayComfirmLevelMode();
        }

    }

    /// <summary>
    /// The showAwardPage1 to 4 methods are reached by name from button messages; each passes its
    /// own number to ShowAwardPage.
    /// </summary>
    public void showAwardPage1()
    {
        CommunityInsUnity.Instance.ShowAwardPage(1);
    }
    public void showAwardPage2()
    {
        CommunityInsUnity.Instance.ShowAwardPage(2);
    }
    public void showAwardPage3()
    {
        CommunityInsUnity.Instance.ShowAwardPage(3);
    }
    public void showAwardPage4()
    {
        CommunityInsUnity.Instance.ShowAwardPage(4);
    }
}
