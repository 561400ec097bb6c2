/*
 * Checks whether the player may join an activity room and, if so, charges the entry fee and opens
 * plane selection. SetUp stores the room and runs OnSure at once, which stops at the first failed
 * check: not enough coins, the room's required level still locked, or, for type 5 rooms, no known
 * team id. In that last case it asks the community bridge for user info and resumes in
 * getUserInfoCallback, which starts the game only when the reply holds a non-zero team id.
 * startGame deducts the fee, saves it, marks the run as an activity and stores the room in
 * ActivityRooms.CurRoomInfo.
 */
using LitJson;
using UnityEngine;

public class JoinActivity : MonoBehaviour
{

    public TextMesh name;
    public UILabel content;
    private ActivityRoomInfo roomInfo;

    public static JoinActivity self;

    // Set on activation: SetUp hides the panel within the frame it is shown, before Start would run.
    void Awake()
    {
        self = this;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetUp(ActivityRoomInfo roomInfo)
    {
        print("JOINACTIVITY SETUP:" + roomInfo);
        this.roomInfo = roomInfo;
        OnSure();
    }
    void OnCancel()
    {
        NGUIManager.self.HidePanel(gameObject);
    }
    void OnSure()
    {
        // The test is strictly less than, so money equal to the fee is enough.
        if (PlaneMaster.Money < roomInfo.money)
        {
            NGUIManager.self.HidePanel(gameObject);
            NGUIManager.self.DisplayChargeCoinUI("当前金币：[ffff00]" + PlaneMaster.Money + "[-]\n报名费：[ffff00]" + roomInfo.money);
            return;
        }
        if (UIManager.levelLockIndex < roomInfo.level)
        {
            NGUIManager.self.HidePanel(gameObject);
            NGUIManager.self.DisplayGotoLevelModeUI("你尚未完成关卡" + roomInfo.level + "，不能参加此活动。请在关卡模式中完成，现在前往？");
            return;
        }
        if (roomInfo.type == 5)
        {
            if (PlaneMaster.tearmId == 0)
            {
                NGUIManager.self.HidePanel(gameObject);
                NGUIManager.self.ShowNetConneting("获取战团信息,请稍候...");
                // The panel is hidden before the request; the reply comes back by method name to
                // getUserInfoCallback.
                CommunityInsUnity.Instance.getUserInfo("getUserInfoCallback");
                return;
            }

        }
        //扣钱
        startGame();
    }

    private void startGame()
    {
        // The fee is deducted only here, after every check has passed, and is saved under "money".
        PlaneMaster.Money -= roomInfo.money;
        PlayerPrefs.SetInt("money", PlaneMaster.Money);

        NGUIManager.self.HidePanel(gameObject);
        NGUIManager.self.HidePanel(NGUIManager.self.ActivityRoomsUI);
        //进入选飞机界面
        NGUIManager.PreUIState = UIState.ActivityRooms;
        print("UIManager._levelIndex" + UIManager._levelIndex);
        NGUIManager.self.HidePanel(gameObject);
        NGUIManager.startInfinity = true;
        PlaneMaster.isInActivity = true;
        // CommitScore later sends this room's id as the score type.
        ActivityRooms.CurRoomInfo = roomInfo;
        NGUIManager.self.ShowPanel(NGUIManager.self.ChoosePlaneUI);
        UIManager.UIStated = UIState.SelectPlane;
    }
    public void getUserInfoCallback(string userInfo)
    {
        JsonData jd = JsonMapper.ToObject(userInfo);
        // If the reply has a null tearmId, nothing further happens here.
        if (jd["tearmId"] != null)
        {
            PlaneMaster.tearmId = int.Parse(jd["tearmId"].ToString());
            if (PlaneMaster.tearmId == 0)
            {
                NGUIManager.self.HidePanel(gameObject);
                NGUIManager.self.DisplaySingleDialogUI("你尚未加入任何战团!请返回主界面点击美女战团,加入你喜欢的团队.");
            }
            else
            {
                startGame();
            }
        }
    }
}
