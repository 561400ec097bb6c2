/*
 * Game-over panel for activity rooms that shows the run's TotalScores and offers buying a life,
 * retrying, leaving to level selection, a leaderboard and score upload. Update mirrors the static
 * isLoading and the showUpload flag onto the loading animation and upload button each frame.
 * Upload commits the score, and SetMyrankData reads the JSON reply, showing its message and award
 * image on success or re-enabling upload on failure.
 */
using UnityEngine;
using LitJson;

public class ConfirmRevive : MonoBehaviour {
	public UILabel info;
	public UILabel score;
	public GameObject loadingAnim;
	public static bool isLoading = false;
	public bool showUpload;
	public UIButton leadboardBtn;
	public UIButton uploadBtn;
	/// <summary>
	/// Set in Start, so it refers to the most recently started instance.
	/// </summary>
	public static ConfirmRevive self;
	public Texture2D[] awardIcon;
	public GameObject awardBoard;

	// Use this for initialization
	void Start () {
		self = this;
	}
	
	// Update is called once per frame
	void Update () {
		if (isLoading) {
			loadingAnim.active = true;
		} else {
			loadingAnim.active = false;
		}

		if (showUpload) {
			uploadBtn.gameObject.SetActiveRecursively(true);
		} else {
			uploadBtn.gameObject.SetActiveRecursively(false);
		}

		// Room type 1 gets the leaderboard button and the first award icon, as in OnEnable.
		if (ActivityRooms.CurRoomInfo.type == 1) {
			leadboardBtn.gameObject.SetActiveRecursively(true);
		} else {
			leadboardBtn.gameObject.SetActiveRecursively(false);
		}
	}

	public void SetContent(string str) {
		info.text = str;
	}
	
	private void OnEnable() {
		// Update overwrites this on its next frame with the value of isLoading.
		loadingAnim.active = true;
		score.text = PlaneMaster.TotalScores.ToString();
		if (ActivityRooms.CurRoomInfo.type == 1) {
			awardBoard.renderer.material.mainTexture = awardIcon[0];
		} else {
			awardBoard.renderer.material.mainTexture = awardIcon[1];
		}
	}

	private void LeadBoard() {
		CommunityInsUnity.Instance.showWarRankPage(2, "onShowInfinityCallback");
		CommunityInsUnity.Instance.recordPlayerAction(105);
	}

	private void Upload() {
		info.text = "正在上传积分...\n请稍后...";
		showUpload = false;
		CommunityInsUnity.Instance.CommitScore(PlaneMaster.TotalScores);
	}
	
	private void OnConfirm() {
		NGUIManager.self.DisplayBuyPlayLife();
	}
	
	private void Retry() {
		NGUIManager.self.HidePanel(gameObject);
		NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);
		Application.LoadLevel("LevelNull");
		NGUIManager.self.DisplayActivityRoomsUI();
		UIManager.UIStated = UIState.ActivityRooms;
	}
	
	private void Menu() {
		NGUIManager.self.HidePanel(gameObject);
		NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);
		Master.gameState = GameState.LevelOver;
		Application.LoadLevel("LevelNull");
		PlaneMaster.NewPlayerData();

		PlaneMaster.isInfinity = false;
		PlaneMaster.isInActivity = false;
		NGUIManager.startInfinity = false;
		NGUIManager.self.DisplayChooseLevels();
	}

	public void SetMyrankData(string data) {
		print("SetMyrankData:" + data);
		JsonData jsonData = JsonMapper.ToObject(data);
		// int.Parse throws if status is not an integer string.
		int status = int.Parse(jsonData["status"].ToString());
		if(status == 1) {
            showUpload = false;
			JsonData replyData = jsonData["data"];
			JsonData msg = replyData["msg"];
			// Only the first msg entry is shown.
			if(msg != null && msg.Count > 0) {
				print(msg.ToString());
				info.text = msg[0].ToString();
				print(msg[0].ToString());
			}
			JsonData url = replyData["url"];
			if(url != null) {
				awardBoard.GetComponent<TextureManager>().setTexture(awardBoard, url.ToString());
			}
		} else {
			info.text = "上传积分失败,请检查网络连接后重新上传!";
			showUpload = true;
		}
	}
}
