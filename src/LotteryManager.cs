using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// Fetches the lottery's award list for the lottery screen and hands out what a draw wins. The
/// screen (LotteryUI) is told InitLotteryDown when the list is in, LotteryNetworkError when not.
/// </summary>
public class LotteryManager : MonoBehaviour {
	public static LotteryManager self;
	public static bool isInit;
	public static int LotteryAwardListNum;
	public static AwardAttribute[] lotteryAwards;
	
	void Awake() {
		self = this;
	}
	
	public void InitLotteryInfo() {
		isInit = false;
		NetworkManager.InitLotteryUrl = CommunityInsUnity.Instance.GetInitLotteryURL();
		NetworkManager.GetLotteryUrl = CommunityInsUnity.Instance.GetLotteryURL();
		StartCoroutine("GetAwardList");
	}
	
	IEnumerator GetAwardList() {
		WWW request = new WWW(NetworkManager.InitLotteryUrl);
		yield return request;
		if (request.error == null && SetAwardList(request.text)) {
			isInit = true;
			NGUIManager.self.LotteryUI.SendMessage("InitLotteryDown");
		} else {
			NGUIManager.self.LotteryUI.SendMessage("LotteryNetworkError");
		}
	}
	
	/// <summary>
	/// The reply is {"status":1,"data":[{itemName, itemId, num, iconUrl, itemDesc}, ...]}.
	/// </summary>
	bool SetAwardList(string jsonStr) {
		JsonData json = JsonMapper.ToObject(jsonStr);
		if (int.Parse(json["status"].ToString()) != 1) {
			return false;
		}
		JsonData jd = json["data"];
		LotteryAwardListNum = jd.Count;
		lotteryAwards = new AwardAttribute[jd.Count];
		for (int i = 0; i < jd.Count; i++) {
			lotteryAwards[i] = new AwardAttribute(jd[i]["itemName"].ToString(), int.Parse(jd[i]["itemId"].ToString()), int.Parse(jd[i]["num"].ToString()), jd[i]["iconUrl"].ToString(), jd[i]["itemDesc"].ToString());
		}
		return true;
	}
	
	/// <summary>
	/// Gives the player what was won, as the community SDK's AddItem does; itemId is the ItemType
	/// of the prize.
	/// </summary>
	public void AddAward(AwardAttribute award) {
		GameObject.Find("JavaInterface").SendMessage("AddItem", "{\"status\":1,\"data\":[{\"type\":" + award.itemId + ",\"count\":" + award.num + "}]}");
		Save.savePlayerDate();
	}
}
