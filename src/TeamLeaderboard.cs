/*
 * Shows a ten-row team ranking panel filled from a JSON reply, and offers handlers that open a
 * team's details by row. OnEnable moves the view camera away and requests ranking type 4 with 10
 * entries. SetLeaderboardData then takes the reply text, moves the camera back, fills the rows and
 * hides unused ones. It also stores the player's team rank, score and name in InfinityLevel
 * statics, and Update copies that name into its label and the matching row every frame.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class TeamLeaderboard : MonoBehaviour
{
	public UILabel rank;
	public UILabel score;
	public GameObject name;
	public Transform itemGrid;
	private float startTime;
	private float endTime;
	public UILabel log;
	public UILabel info;
	private string MyNameUrl;
	
	public static TeamLeaderboard self;

	
	public static int highestScore;
	public static int myRank;
	public static int myScore;
	public static Texture2D myName;
	
	public static bool NewRecord = false;
	
	public TextMesh myNameTextMesh;
	
	public static string myNameUrl;
	public Camera viewUICamera;
	
	public TextMesh TDName;
	
	/// <summary>
	/// Uids of the listed teams by row, with index 0 for Item1. It stays null until the first
	/// SetLeaderboardData, which the showTeamDetail handlers check, and holds 0 for rows past the
	/// end of the list.
	/// </summary>
	private int[] TeamUid;

	private static int awardId;

	void Start ()
	{
		self = this;

		// Rows are looked up by the names Item1 to ItemN, so the grid's children must carry those
		// names.
		for (int i = 1; i <= itemGrid.childCount; i++) {
			Transform t = itemGrid.FindChild ("Item" + i).transform;	
			t.FindChild ("Score").GetComponent<UILabel> ().text = "";
			
			// From the fourth row on, each row gets a tap handler sending showAwardPage4 to the
			// grid's grandparent, unless it has one already, plus a cloned TDName label named
			// name. SetLeaderboardData and Update find that label by name, so rows 1 to 3 must
			// already have their own name child.
			if (i > 3) {
				if (t.gameObject.GetComponent<UIButtonMessage> () == null) {
					t.gameObject.AddComponent<UIButtonMessage> ();
					t.gameObject.GetComponent<UIButtonMessage> ().target = itemGrid.parent.parent.gameObject;
					t.gameObject.GetComponent<UIButtonMessage> ().functionName = "showAwardPage4";
				}
				TextMesh name = (TextMesh)Instantiate(TDName);
				name.anchor = TextAnchor.MiddleLeft;
				name.transform.parent = t;
				name.transform.localPosition = new Vector3(-145f, 16f, -10f);
				name.transform.localScale = new Vector3(14f,14f,1f);
				name.name = "name";
			}
		}
		NGUIManager.self.ShowNetConneting ("正在连接...");
	}

	void OnEnable() {
		// Parked at x=1000 while the request runs; SetLeaderboardData puts it back at the origin
		// when the reply arrives.
		viewUICamera.transform.localPosition = new Vector3(1000f,0,0);
		CommunityInsUnity.Instance.getRankDataByType (4, 10,"getTearmRankCallback");
	}
	
	public void SetLeaderboardData (string data)
	{
		viewUICamera.transform.localPosition = new Vector3(0,0,0);
		print ("SetLeaderboardData:" + data);
		
		JsonData jsondata = JsonMapper.ToObject (data);
		
		print ("JsonData:" + jsondata ["data"].ToString ());
		
		JsonData replyData = jsondata ["data"];
		
		print ("JsonDataRank:" + replyData ["rank"].ToString ());
		JsonData rank = replyData ["rank"];
		
		print (rank.ToString ());
		
		TeamUid = new int[10];
		
		// Row i shows entry i-1, up to the shorter of the list and the grid; e.g. 7 entries in a
		// 10-row grid fill Item1 to Item7.
		for (int i = 1; i <= Mathf.Min(rank.Count,itemGrid.childCount); i++) {
			print(rank [i - 1].ToJson());
			Transform t = itemGrid.FindChild ("Item" + i).transform;			
			
			// The award image loads only when the entry has pigUrl; otherwise the row keeps
			// whatever texture it had.
			if (rank [i - 1] ["pigUrl"] != null) {
				StartCoroutine (setAwardTexture (t.FindChild ("Award").gameObject,
				                                 (string)rank [i - 1] ["pigUrl"])
				                );
			}
			TeamUid[i-1] = int.Parse(rank [i - 1] ["uid"].ToString());
			t.FindChild ("name").GetComponent<TextMesh> ().text = rank [i - 1] ["nickname"].ToString ();
			
			print ("nickname:" + rank [i - 1] ["nickname"].ToString ());
			
			// A score of 0 shows a not-uploaded tip instead of the number. An entry without a
			// score leaves both labels as they were.
			if (rank [i - 1] ["score"] != null) {
				if(int.Parse(rank [i - 1] ["score"].ToString ()) == 0) {
					t.FindChild ("Score").GetComponent<UILabel> ().text = "";
					t.FindChild ("Tip").GetComponent<UILabel> ().text = "本周积分未上传";
				} else {
					t.FindChild ("Tip").GetComponent<UILabel> ().text = "";
					t.FindChild ("Score").GetComponent<UILabel> ().text = rank [i - 1] ["score"].ToString ();
				}
			} 
		}
		// Rows after the last entry are deactivated; e.g. with 7 entries, Item8 to Item10 are
		// switched off.
		for (int i = rank.Count + 1; i <= 10; i++) {
			
			itemGrid.FindChild ("Item" + i).gameObject.SetActiveRecursively (false);
			
		}
		JsonData myrank = replyData ["myrank"];
		
		print (myrank == null ? "null" : myrank.ToJson ());
		
		// Own-team values are taken only when myrank is present and non-empty; otherwise earlier
		// values stay. A myTeamRank of 0 later makes StartInfinityLevel open the team page.
		if (myrank != null && myrank.Count > 0) {
			this.rank.text = myrank ["rank"].ToString ();
			score.text = myrank ["score"].ToString ();
			MyNameUrl = NetworkManager.NameUrl + myrank ["uid"].ToString ();
			InfinityLevel.myTeamRank = int.Parse(myrank ["rank"].ToString());
			InfinityLevel.myTeamScore = int.Parse(myrank ["score"].ToString());
			InfinityLevel.myTeamName = myrank ["name"].ToString();
		}
	}
	
	void Update ()
	{
		myNameTextMesh.text = InfinityLevel.myTeamName;
		// Every frame, the own-team name replaces the nickname in the row at the player's rank, as
		// long as that rank lies within the grid; e.g. rank 3 rewrites Item3.
		if(InfinityLevel.myTeamRank > 0 && InfinityLevel.myTeamRank <= itemGrid.childCount)
		{
			Transform t = itemGrid.FindChild ("Item" + InfinityLevel.myTeamRank).transform;
			t.FindChild ("name").GetComponent<TextMesh> ().text = InfinityLevel.myTeamName;
		}
		
		if (Input.GetKeyDown (KeyCode.Escape) && UIManager.UIStated == UIState.TeamLeardboard) {
			HideInfinityLevelUI ();
		}
	}

	IEnumerator setAwardTexture (GameObject target, string url)
	{
		// Textures are cached per URL for this panel. A cache hit sets the texture without
		// touching renderer.enabled.
		if (awardTexture.ContainsKey (url)) {
			target.renderer.material.mainTexture = (Texture2D)awardTexture [url];
			print ("containskey :" + url);
		} else {
			WWW rerquest = new WWW (url);
			yield return rerquest;
			if (rerquest.error == null) {
				target.renderer.enabled = true;
				target.renderer.material.mainTexture = rerquest.texture;
				
				// This is checked again after the download because another row with the same URL
				// may have cached it meanwhile, and Hashtable.Add throws on a duplicate key.
				if (!awardTexture.ContainsKey (url)) {
					awardTexture.Add (url, rerquest.texture);
				}
				print ("Add :" + url);
			} else {
				//设置无图片
				target.renderer.enabled = false;
			}
		}
	}

	Hashtable awardTexture = new Hashtable ();
	
	Hashtable nameTexture = new Hashtable ();

	void HideInfinityLevelUI ()
	{
		NGUIManager.self.HideNetConneting ();
		UIManager.UIStated = UIState.MainMenu;
		NGUIManager.self.HidePanel (gameObject);
		NGUIManager.self.DisplayMainMenuUI ();
		NGUIManager.startInfinity = false;
	}

	void StartInfinityLevel ()
	{
		// A rank of 0 means no own-team rank was received, so the panel closes and the team page
		// opens. Otherwise, a level index above 0 leads to plane selection in infinity mode, and
		// anything else leads to the level-mode confirmation.
		if (InfinityLevel.myTeamRank != 0) {
			NGUIManager.PreUIState = UIState.TeamLeardboard;
			print ("UIManager._levelIndex" + UIManager._levelIndex);
			if (UIManager._levelIndex > 0) {
				NGUIManager.self.HidePanel (gameObject);
				NGUIManager.startInfinity = true;
				NGUIManager.self.ShowPanel (NGUIManager.self.ChoosePlaneUI);
				UIManager.UIStated = UIState.SelectPlane;
			} else {
				NGUIManager.self.DisplayComfirmLevelMode ();
			}
		} else {
			HideInfinityLevelUI ();
			showMyTeam();
		}
	}
	
	void showMyTeam()
	{
		CommunityInsUnity.Instance.showMyTeam ();
	}

	/// <summary>
	/// Each handler opens the team in its row; e.g. showTeamDetail4 uses TeamUid[3]. Nothing
	/// happens before the first ranking reply.
	/// </summary>
	void showTeamDetail1 ()
	{
		if(TeamUid != null)
			CommunityInsUnity.Instance.showTeamDetail (TeamUid[0]);
	}
	
	void showTeamDetail2 ()
	{
		if(TeamUid != null)
			CommunityInsUnity.Instance.showTeamDetail (TeamUid[1]);
	}
	
	void showTeamDetail3 ()
	{
		if(TeamUid != null)
			CommunityInsUnity.Instance.showTeamDetail (TeamUid[2]);
	}

	void showTeamDetail4 ()
	{
		if(TeamUid != null)
			CommunityInsUnity.Instance.showTeamDetail (TeamUid[3]);
	}

	void showTeamDetail5 ()
	{
		if(TeamUid != null)
			CommunityInsUnity.Instance.showTeamDetail (TeamUid[4]);
	}

	void showTeamDetail6 ()
	{
		if(TeamUid != null)
			CommunityInsUnity.Instance.showTeamDetail (TeamUid[5]);
	}

	void showTeamDetail7 ()
	{
		if(TeamUid != null)
			CommunityInsUnity.Instance.showTeamDetail (TeamUid[6]);
	}

	void showTeamDetail8 ()
	{
		if(TeamUid != null)
			CommunityInsUnity.Instance.showTeamDetail (TeamUid[7]);
	}

	void showTeamDetail9 ()
	{
		if(TeamUid != null)
			CommunityInsUnity.Instance.showTeamDetail (TeamUid[8]);
	}

	void showTeamDetail10 ()
	{
		if(TeamUid != null)
			CommunityInsUnity.Instance.showTeamDetail (TeamUid[9]);
	}
}
