/*
 * Wraps a static Java API class so game code can reach community, ranking, award, team and sharing
 * features on Android through one lazily created singleton. InitCommunity must run first. It finds
 * the current Unity activity, stores the Java class in mAdUnionCls and calls its init method.
 * Every other method forwards to a static method on that stored class, so calling one before
 * InitCommunity dereferences a null field. Several methods pass a callback method name as a plain
 * string next to their query arguments. CommitScore also gathers its score context from other game
 * classes before sending.
 */
using UnityEngine;

public class CommunityInsUnity{

    private static CommunityInsUnity mInstrance;
    /// <summary>
    /// Passed as the second argument of the Java init call; no code here assigns it.
    /// </summary>
    private static int AppID = 0;
    private AndroidJavaClass mAdUnionCls;
    /// <summary>
    /// The instance is created on first access and is never replaced afterwards.
    /// </summary>
    public static CommunityInsUnity Instance
    {
        get
        {
            if (mInstrance == null)
            {
                mInstrance = new CommunityInsUnity();
            }
            return mInstrance;

        }
    }
    public void InitCommunity()
    {
        // Only the player class and the activity are scoped by using blocks and released after
        // init; mAdUnionCls is kept in a field because every later call needs it.
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            Debug.Log("unityPlayer:" + unityPlayer);
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mAdUnionCls = new AndroidJavaClass("com.joymeng.gamecenter.sdk.offline.api.SingleAPI");
                // The game id string from PaymentSDK goes through int.Parse, which throws
                // FormatException on a non-numeric id. In that case initAPI is never called, but
                // mAdUnionCls is already assigned.
                mAdUnionCls.CallStatic("initAPI", currentActivity, AppID, int.Parse(PaymentSDK.getInstance.getgameid()),1);
            }
        }
    }

    public void QuickReg()
    {
        // isReg works as a once-only latch. It is set and saved to PlayerPrefs under "isReg"
        // before quickReg is called, so a second call in the same state does nothing.
        if (PlaneMaster.isReg == 0)
        {
            PlaneMaster.isReg = 1;
            PlayerPrefs.SetInt("isReg", 1);
            mAdUnionCls.CallStatic("quickReg");
        }
    }

    public void EnterCommunity()
    {
        mAdUnionCls.CallStatic("enterCommunity");
    }

    public void CommitScore(int score)
    {
            // On any other platform the score is dropped without a call or a log.
            if (Application.platform == RuntimePlatform.Android)
        {
            string uuid = PaymentSDK.getInstance.getuuid();
            string singing = PaymentSDK.getInstance.getpubkey();
            int type = 0;
            // type records where the score came from. Inside an activity it is the current room
            // id; otherwise it is the negated level index, so level 3 sends -3.
            if (PlaneMaster.isInActivity)
                type = ActivityRooms.CurRoomInfo.id;
            else
                type = -UIManager._levelIndex;
            Debug.Log(" score:" + score + "  boss:" + InfinitLevelNpcCreate.bossDestroy + "  plane:" + InfinitLevelNpcCreate.planeDestroy + "  type:" + type);
            // The boss and plane kill counts are InfinitLevelNpcCreate's static counters as they
            // stand at call time; that class resets them in Start.
            mAdUnionCls.CallStatic("commitScore", score, uuid, singing, InfinitLevelNpcCreate.bossDestroy, InfinitLevelNpcCreate.planeDestroy, type);
        }
    }

    public void viewScoreDetail()
    {
        mAdUnionCls.CallStatic("viewScoreDetail");
    }

    public void showActivityPage()
    {
        Debug.Log("showPlaneActivityPage");
        mAdUnionCls.CallStatic("showPlaneActivityPage");
    }

    /// <summary>
    /// 更多游戏
    /// </summary>
    public void ShowMoreGame()
    {
        mAdUnionCls.CallStatic("showMoreGame");
    }

    public string getRankDataByType(int type, int limit, string callback)
    {
        Debug.Log("getRankData==>type:" + type + "limit:" + limit);
        // The three arguments are packed into an explicit object array. The Java string result is
        // returned as is, and the callback name travels to Java as data.
        return mAdUnionCls.CallStatic<string>("getRankData",new object[3]{ type,limit,callback});
    }

    public int getCommitResult()
    {
       return mAdUnionCls.CallStatic<int>("getCommitResult");
    }

    public string getRankUrl()
    {
        return mAdUnionCls.CallStatic<string>("getRankUrl");
    }

    public string getCommitUrl()
    {
        return mAdUnionCls.CallStatic<string>("getCommitUrl");
    }

    public void ShowAward()
    {
        // The Java method is called with a string return type, but the result is discarded.
        mAdUnionCls.CallStatic<string>("ShowAward");
    }
    /// <summary>
    /// 积分墙
    /// </summary>
    public void ShowAwardPage(int type)
    {
        mAdUnionCls.CallStatic("showAwardPage",type);
    }

    public string GetInitLotteryURL()
    {
        return mAdUnionCls.CallStatic<string>("getInitLotteryURL");
    }

    public string GetLotteryURL()
    {  
        return mAdUnionCls.CallStatic<string>("getLotteryURL");
    }

    public void CommitConsumeScore(string coin)
    {
        mAdUnionCls.CallStatic("commitConsumeScore", coin);
    }


    /// <summary>
    /// 分享
    /// </summary>
    public string ShowShare()
    {
        return mAdUnionCls.CallStatic<string>("ShowShare");
    }

    //头像上传
    public void EditUserInfo()
    {
        mAdUnionCls.CallStatic("uploadAvatarFromWeb");
    }

    public string getCurrentAccountJson()
    {
        return mAdUnionCls.CallStatic<string>("getCurrentAccountJson");
    }

    public int getUpdateInfoFlag()
    {
        return mAdUnionCls.CallStatic<int>("getUpdateInfoFlag");
    }

    public void showSharePage(int score)
    {
        mAdUnionCls.CallStatic("showSharePage",score);
    }

    /// <summary>
    /// 下载游戏盒子
    /// </summary>
    public void downloadGamebox()
    {
        mAdUnionCls.CallStatic("downloadGamebox");
    }

    /// <summary>
    /// 是否已经安装游戏盒子
    /// </summary>
    public bool isInstallGamebox()
    {
        return mAdUnionCls.CallStatic<bool>("isInstallGamebox");
    }

    public void showMyTeam()
    {
        mAdUnionCls.CallStatic("showMyTeam");
    }

    public void showTeamDetail(int war_id)
    {
        mAdUnionCls.CallStatic("showTeamDetail",war_id);
    }
    public string getPlanData(string callback)
    {
        return mAdUnionCls.CallStatic<string>("getPlanData",callback);
    }

    public string getUserInfo(string callback)
    {
        return mAdUnionCls.CallStatic<string>("getUserInfo",callback);
    }
    public void showGetAwardPage()
    {
         mAdUnionCls.CallStatic("showGetAwardPage");
    }

    public void showAwardDetailPage(int type)
    {
        mAdUnionCls.CallStatic("showAwardDetailPage",type);
    }

    public void showWarRankPage(int type, string callbackName)
    {
        mAdUnionCls.CallStatic("showWarRankPage",type,callbackName);
    }
    public void showItemDetailPage(string param, string callbackName)
    {
        Debug.Log("showItemDetailPage:" + param);
        mAdUnionCls.CallStatic("showItemDetailPage",param,callbackName);
    }
    public void recordPlayerAction(int type)
    {
        mAdUnionCls.CallStatic("sendLog",type);
        Debug.Log("sendLog:" + type);
    }

    public void ShowHalfAdDialog()
    {
        mAdUnionCls.CallStatic("showHalfAdDialog");
    }

    public void HideHalfDialog()
    {
        mAdUnionCls.CallStatic("hideHalfDialog");
    }

}
