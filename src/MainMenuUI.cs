/*
 * Drives the main menu. Each frame it shows or hides the mute button to match the global volume
 * flag, and on Escape it saves and exits through the payment wrapper. It keeps a shared background
 * object alive across scene loads and shows or hides it along with the menu's own enabled state.
 * The handler methods switch panels through NGUIManager, load or reset player data, and log
 * actions to CommunityInsUnity. Master.GameVersion, checked once in Start and again in several
 * handlers, decides which optional buttons appear and whether a feature first routes to an
 * activation panel.
 */
using UnityEngine;

public class MainMenuUI : MonoBehaviour 
{

	public UISprite muteBtn;
	private bool _beCoverSave = false;
	private int _levelIndex = 0;
	public GameObject seaPlane;
	public GameObject activity;
	public GameObject moreGame;
	/// <summary>
	/// Static handle to the instance that last ran Start, so other scripts can reach the menu
	/// without a lookup.
	/// </summary>
	public static MainMenuUI self;
	public GameObject AnhuiMobile;
	// Use this for initialization
	
	void Start () 
	{
		self = this;
		muteBtn.gameObject.active = !UIManager.volumeSwitch;
		// Kept across scene loads, so OnEnable and OnDisable show and hide this one object instead
		// of it being recreated with each scene.
		DontDestroyOnLoad(seaPlane);
		// Optional buttons are revealed by setting their scale to one: versions 4 and 6 get
		// moreGame, every version except 5 and 6 gets activity, and version 5 gets neither.
		if(Master.GameVersion == 4 || Master.GameVersion == 6){
			moreGame.transform.localScale = Vector3.one;
		}else if(Master.GameVersion != 5 && Master.GameVersion != 6){
			activity.transform.localScale = Vector3.one;
		}
		if(Master.GameVersion != 7){
			Destroy(AnhuiMobile);
		}
	}
	
	void OnEnable()
	{
		seaPlane.SetActiveRecursively(true);
	}

	void OnDisable(){
		// Guards against seaPlane having been destroyed by the time the menu is disabled; OnEnable
		// has no such check.
		if(seaPlane != null){
			seaPlane.SetActiveRecursively(false);
		}
	}
	// Update is called once per frame
	void Update () 
	{
		muteBtn.gameObject.active = !UIManager.volumeSwitch;
		// Escape triggers the exit only while UIStated is none, so it does nothing while any panel
		// such as help or about has set a state.
		if(Input.GetKeyDown(KeyCode.Escape) && UIManager.UIStated != UIState.exit && UIManager.UIStated == UIState.none)
		{
			ExitGame();
		}
	}
	
	bool ReadPlayerPrefs()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a player who never saved reads as
		// false; any non-zero value reads as true.
		if (PlayerPrefs.GetInt("isSave") == 0)
			return false;
		else{
			return true;	
		}
	}
	void StartGame()
	{
		PlaneMaster.isInfinity = false;
		PlaneMaster.NewPlayerData();
		NGUIManager.startInfinity = false;
		NGUIManager.self.HideMainMenuUI();
		NGUIManager.self.DisplayChooseLevels();
		CommunityInsUnity.Instance.recordPlayerAction(103);
	}
	
	void ShowLeaderBoard()
	{
		if(PlaneMaster.isActiveGame == 0 && Master.GameVersion == 8){
			NGUIManager.self.DisplayActiveGameUI();
		}else{
			CommunityInsUnity.Instance.viewScoreDetail();
		}
	}
	public void ShowAbout()
	{
		NGUIManager.self.HideMainMenuUI();
		UIManager.UIStated = UIState.About;
		NGUIManager.self.ShowPanel(NGUIManager.self.AboutUI);
	}
	
	public void ShowLottery(){
		NGUIManager.self.HideMainMenuUI();
		NGUIManager.self.DisplayLotteryUI();
	}
	
	void ContinueGame()
	{
		PlaneMaster.isInfinity = false;
		NGUIManager.startInfinity = false;
		Save.getPlayerDate();
		print("UIManager._levelIndex:" + UIManager._levelIndex + " PlaneMaster.isActiveGame:" + PlaneMaster.isActiveGame);
		// Adjusts the saved level before loading. A saved 16 with lostLevelLuck 0 restarts at
		// level 1. If the saved level equals NeedBuyLevel, the game is not activated and the
		// version is neither 9 nor 3, the player is held one level back; for example, NeedBuyLevel
		// 5 loads level 4.
		if(UIManager._levelIndex == 16 && PlaneMaster.lostLevelLuck == 0)
		{
			UIManager._levelIndex = 1;
		}else if(UIManager._levelIndex == PlaneMaster.NeedBuyLevel && PlaneMaster.isActiveGame == 0 && Master.GameVersion != 9 && Master.GameVersion != 3){
			UIManager._levelIndex = PlaneMaster.NeedBuyLevel - 1;
		}
		UIManager.UIStated = UIState.Loading;
		NGUIManager.self.HideMainMenuUI();
		NGUIManager.self.DisplayLoadingLevelUI();
		// Deactivating the menu's own object also triggers OnDisable, which hides seaPlane.
		gameObject.SetActiveRecursively(false);
	}
	
	void MoreGame(){
		if(Master.GameVersion == 4)
			Application.OpenURL("http://wapgame.189.cn/");
		else{
			if(PaymentSDK.getInstance.haveMoreGame()){
				PaymentSDK.getInstance.startMoreGame();
			}
		}
	}
	
	void RateGame(){
		Application.OpenURL("http://play.google.com/store/apps/details?id=com.DeathFighter3D.game.kongzhongzhanshi");
	}
	
	void ExitGame()
	{
		Save.savePlayerDate();
		PaymentSDK.getInstance.exitGame();
	}
	
	void VolumeSwitch()
	{
		// The mute icon is visible when volumeSwitch is false. The new value is stored as 1 or 0
		// under "volume".
		UIManager.volumeSwitch = !UIManager.volumeSwitch;
		muteBtn.gameObject.active = !UIManager.volumeSwitch;
		PlayerPrefs.SetInt("volume", UIManager.volumeSwitch ? 1 : 0);
	}
	
	void OnHelp()
	{
		NGUIManager.self.DisplayHelpUI();
		NGUIManager.self.HideMainMenuUI();
		UIManager.UIStated = UIState.help;
	}
	
	public void OnPrizeChallenge(){
		// If the game is not activated and the version is neither 3 nor 7, the activation panel
		// opens with ActiveId 102 instead. Otherwise endless mode is switched on and the activity
		// rooms open.
		if(PlaneMaster.isActiveGame == 0 && Master.GameVersion != 3 && Master.GameVersion != 7)
		{
			PaymentManager.ActiveId = 102;
			NGUIManager.self.DisplayNewActiveGameUI();
		}else{
			PlaneMaster.isInfinity = true;
			NGUIManager.self.HideMainMenuUI();
			NGUIManager.self.DisplayActivityRoomsUI();
			CommunityInsUnity.Instance.recordPlayerAction(102);
		}
	}
	
	void OnTeamLeaderboard(){
		// Same activation gate as OnPrizeChallenge, but with ActiveId 101. On the open path it
		// records MainMenu as the screen to return to before showing the rank page.
		if(PlaneMaster.isActiveGame == 0 && Master.GameVersion != 3 && Master.GameVersion != 7){
			PaymentManager.ActiveId = 101;
			NGUIManager.self.DisplayNewActiveGameUI();
		}else{
			NGUIManager.PreUIState = UIState.MainMenu;
			CommunityInsUnity.Instance.showWarRankPage(1, "onShowTearmCallback");
			CommunityInsUnity.Instance.recordPlayerAction(101);
		}
	}
}
