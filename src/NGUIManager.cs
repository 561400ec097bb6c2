/*
 * Drives the game's NGUI panels from one object that survives scene loads and is reached
 * everywhere through the static self. Most Display methods set UIManager.UIStated, sometimes pause
 * Master.gameState, and then open a panel through ShowPanel; Hide methods close panels through
 * HidePanel. ShowPanel and HidePanel switch a panel on or off and move it between x = 0 and x =
 * -4000, and ShowPanel also sends Reset to four specific screens as they open. Purchase entry
 * points branch on Master.GameVersion and PlaneMaster.isActiveGame, then either open an activation
 * panel or call PaymentManager.
 */
using UnityEngine;
using System.Collections;

public class NGUIManager : MonoBehaviour
{
	/// <summary>
	/// Panel roots toggled by ShowPanel and HidePanel; ShowPanel compares a panel by reference
	/// against ChooseLevelUI, ChoosePlaneUI, LoadingLevelUI and LevelCompleteUI to decide which one
	/// gets a Reset message.
	/// </summary>
	public  GameObject ChooseLevelUI;  
	public  GameObject  ChoosePlaneUI;  
	public  GameObject  GameRunUI;  
	public  GameObject  ShopUI;  
	public  GameObject  LeaderBoardUI;  
	public  GameObject  MainMenuUI;
	public  GameObject  ConfirmNewUI;
	public  GameObject  LoadingLevelUI;
	public  GameObject  GamePauseUI;
	public  GameObject  GameExitUI;
	public  GameObject  LevelCompleteUI;
	public  GameObject  MissionFailedUI;
	public  GameObject  NewMissionFailedUI;
    public GameObject BuyPlaneLifeUI;
    public GameObject RechargeUI;
    public GameObject BuySkillUI;
    public GameObject BuyLevelUI;
    public GameObject UploadScoreUI;
    public GameObject HelpUI; 
    public GameObject InfinityLevelUI;
    public GameObject ActiveGameUI;
    public GameObject UploadResultUI;
    public GameObject UploadActivityScoreResultUI;
    public GameObject NoticeUI;

    public GameObject BoxPromotUI;
    public GameObject ConfirmMainMenu;  
    public GameObject AboutUI; 
    public GameObject LotteryUI;
    public GameObject ComfirmLevelMode;
    public GameObject ConfirmReviveUI;
    public GameObject ComfirmDowloadJoyUI;
    public GameObject SingleDialogUI;
    public GameObject NetConnetingUI;
    public GameObject ChargeCoinUI;
    public GameObject PayActiveGameUI;
    public GameObject NewActiveGameUI;
    public GameObject NewConfirmReviveUI;
    public GameObject JoinActivityUI;
    public GameObject ActivityRoomsUI;
    public GameObject TeamLeadboardUI;
    public GameObject QualitySettingUI;
    public GameObject GotoLevelModeUI;
    /// <summary>
    /// Set by HidePanel to the last panel it closed; TweenOutPanel slides this panel.
    /// </summary>
    private GameObject hidePanel;
    private GameObject showPanel;
   
    bool _isLoading;
    AsyncOperation loadlevelAsync;
    UISlider loadingBar;
    int _levelIndex;
    /// <summary>
    /// Cleared together with PlaneMaster.isInfinity by SureNewGame.
    /// </summary>
    public static bool startInfinity = false;
    /// <summary>
    /// HideMainMenuUI sets this to MainMenu when the menu closes.
    /// </summary>
    public static UIState PreUIState;
    /// <summary>
    /// Assigned in Awake, so other scripts can call through it only after this object has awakened.
    /// </summary>
    public static NGUIManager self = null;
    /// <summary>
    /// Awake runs before Start, so both SDKs are initialized before Start opens the main menu and
    /// schedules the half-ad dialog.
    /// </summary>
    void Awake()
    {
        self = this;
        PaymentSDK.getInstance.initPaymentSDK();
        if(Master.GameVersion != 4)
        {
             // The community SDK is skipped when GameVersion is 4, and EditUserInfo also avoids
             // calling it for that version.
             CommunityInsUnity.Instance.InitCommunity();
        }
    }
	// Use this for initialization
	void Start ()   
	{   
		// Keeps this object, and with it self, alive across the Application.LoadLevel("LevelNull")
		// calls that other handlers make.
		DontDestroyOnLoad(this);  
		// Player data is loaded before the main menu is shown.
		Save.getPlayerDate();
		DisplayMainMenuUI();
        
	}   
    /// <summary>
    /// Waits 1.8 s, then opens the box promotion only when levelLockIndex is above 3: a value of 4
    /// shows it, while 3 does not.
    /// </summary>
    IEnumerator ShowBoxPromotUI()
    {
        yield return new WaitForSeconds(1.8f);
        if(UIManager.levelLockIndex >3)
        {
             self.DisplayBoxPromotUI(true);
        }        
    }
	// Update is called once per frame  
	void Update ()   
	{
        // Escape acts only on the help and about screens, and both lead back to the main menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (UIManager.UIStated == UIState.help)
            {
                HideHelp();
            }
            else if (UIManager.UIStated == UIState.About)
            {
                HideAbout();
            }
        }

        if(Input.GetKey(KeyCode.Home))
        {
            print("aldjflasjflkj");
        }
	}  
    /// <summary>
    /// Saves the current state in UIManager.PreUIStated so that HideQualitySetting can restore it.
    /// A second call before hiding would overwrite the saved state with QualitySetting.
    /// </summary>
    public void DisplayQualitySetting()
    {
        Master.gameState = GameState.Pause;
        UIManager.PreUIStated = UIManager.UIStated;
        UIManager.UIStated = UIState.QualitySetting;
        ShowPanel(QualitySettingUI);
    }
    /// <summary>
    /// The panel is shown before SetUp, so the GotoLevelMode component receives the message while
    /// it is active.
    /// </summary>
    public void DisplayGotoLevelModeUI(string msg)
    {
        ShowPanel(GotoLevelModeUI);
        GotoLevelModeUI.GetComponent<GotoLevelMode>().SetUp(msg);
    }
    public void HideQualitySetting()
    {
        // Restores the saved screen state and always resumes the game as Running.
        UIManager.UIStated = UIManager.PreUIStated;
        Master.gameState = GameState.Running;
        HidePanel(QualitySettingUI);
    }
	/// <summary>
	/// The active check leaves an open menu as it is. The dialog coroutine is started by name, so
	/// it could be stopped by the same string, and it is skipped when GameVersion is 3. HideAbout,
	/// HideLotteryUI, HideHelp and backToMain all pass through here, so each of them schedules the
	/// dialog again.
	/// </summary>
	public void DisplayMainMenuUI ()   
	{   
		if(!MainMenuUI.active)
		{
			ShowPanel(MainMenuUI);
		}
        UIManager.UIStated = UIState.MainMenu;
       
        if (Master.GameVersion != 3)
        {
            StartCoroutine("ShowHalfAdDialog");
        }
          
	}
    /// <summary>
    /// Waits one second after the menu opens and guards against a null CommunityInsUnity.Instance.
    /// </summary>
    IEnumerator ShowHalfAdDialog()
    {
        yield return new WaitForSeconds(1f);
        if (CommunityInsUnity.Instance != null)
        {
            CommunityInsUnity.Instance.ShowHalfAdDialog();
        }  
    }
    /// <summary>
    /// Records MainMenu as the previous state and closes the half-ad dialog before the panel goes
    /// away.
    /// </summary>
    public void HideMainMenuUI()
    {       
        PreUIState = UIState.MainMenu;
        if(CommunityInsUnity.Instance != null ) {
            CommunityInsUnity.Instance.HideHalfDialog();
        }
        HidePanel(MainMenuUI);
    }
    /// <summary>
    /// Opens no recharge panel. When the game is not activated (isActiveGame 0) on version 4 or 6,
    /// it shows the activation panel; otherwise it calls UpSkillLevel. For example, version 6 with
    /// isActiveGame 1 goes to UpSkillLevel.
    /// </summary>
    public void DisplayRechargeUI()
    {
        if (PlaneMaster.isActiveGame == 0 && (Master.GameVersion == 4 || Master.GameVersion ==6))
        {
            self.DisplayActiveGameUI();
        }
        else
        {
           PaymentManager.getInstance.UpSkillLevel();
        }
    }
    /// <summary>
    /// Same routing as DisplayRechargeUI, but the activation gate applies only to version 6, and
    /// the fallback is PayBuySkill.
    /// </summary>
    public void DisplayBuySkillUI()
    {
        if (PlaneMaster.isActiveGame == 0&& Master.GameVersion == 6)
        {
            self.DisplayActiveGameUI();
        }
        else
        {
            PaymentManager.getInstance.PayBuySkill();
        }
    }
    /// <summary>
    /// Reloads level star data, then swaps the plane-select panel for level select.
    /// </summary>
    public void DisplayChooseLevels()
    {

        Save.getLevelStar();
        UIManager.UIStated = UIState.SelectLevel;
        if (!ChooseLevelUI.active)
        { 
            ShowPanel(ChooseLevelUI);
        }
        if(ChoosePlaneUI.active)
        {
            HidePanel(ChoosePlaneUI);
        }

    }
	
	/// <summary>
	/// Mirror of DisplayChooseLevels: opens plane select and closes level select.
	/// </summary>
	public void DisplayChoosePlane ()   
	{
        UIManager.UIStated = UIState.SelectPlane;
        if(!ChoosePlaneUI.active)
        {
		    ShowPanel(ChoosePlaneUI);
        }
        if(ChooseLevelUI.active)
        {
            HidePanel(ChooseLevelUI);
        }
	}   
	public void DisplayGameRunUI ()   
	{
        UIManager.UIStated = UIState.GameRun;
        if (!GameRunUI.active)
        {
            ShowPanel(GameRunUI);

        }
	}   
	public void DisplayShopUI ()   
	{
        UIManager.UIStated = UIState.GameStore;
        if (!ShopUI.active)
        {
            ShowPanel(ShopUI);
        }
	}
	public void DisplayLeaderBoardUI ()   
	{
        if (!LeaderBoardUI.active)
		{
            ShowPanel(LeaderBoardUI);
		}
	}   
	public void DisplayConfirmNewUI ()   
	{
       if(!ConfirmNewUI.active)
		{
            ShowPanel(ConfirmNewUI);
		}
	}


	/// <summary>
	/// Opening this panel makes ShowPanel send Reset to its LoadinglevelUI component; plane select
	/// is closed in the same step.
	/// </summary>
	public void DisplayLoadingLevelUI ()   
	{
        UIManager.UIStated = UIState.Loading;
		if(!LoadingLevelUI.active)
        {
            ShowPanel(LoadingLevelUI);
        }
        if(ChoosePlaneUI.active)
        {
            HidePanel(ChoosePlaneUI); 
        }
	}
	public void DisplayGamePauseUI()
	{
		if(!GamePauseUI.active)
		{
            ShowPanel(GamePauseUI);
		}
	}   
	public void DisplaGameExitUI()   
	{   
		if(!GameExitUI.active)
		{
            ShowPanel(GameExitUI);
		}   
	}   
	/// <summary>
	/// The in-game HUD is hidden when the level-complete panel opens.
	/// </summary>
	public void DisplayLevelCompleteUI()   
	{   
        if(!LevelCompleteUI.active)
        {
            ShowPanel(LevelCompleteUI);
        }
        if (GameRunUI.active)
        {
            HidePanel(GameRunUI);
        }
    }   
	/// <summary>
	/// No active check is needed here because ShowPanel already skips a panel that is open.
	/// </summary>
	public void DisplayMissionFailed()   
	{   

        UIManager.UIStated = UIState.GameOver;
       ShowPanel(MissionFailedUI);
	}   
    public void DisplayNewMissionFailed()
    {
        UIManager.UIStated = UIState.GameOver;
       
        ShowPanel(NewMissionFailedUI);     
        

    }

    /// <summary>
    /// Routes a buy-life request by version. Versions 3 and 7 pay only when activated and otherwise
    /// show the pay-to-activate panel. Version 9 always pays. Version 8 outside infinity mode asks
    /// for revive confirmation first. Every other case pays directly, for example version 8 with
    /// isInfinity true.
    /// </summary>
    public void DisplayBuyPlayLife()
    {
        if (Master.GameVersion == 3 || Master.GameVersion == 7)
        {
            
            if (PlaneMaster.isActiveGame == 1)
            {
                
                PaymentManager.getInstance.PayBuyLife();
            }
            else
            {
                self.DisplayPayActiveGameUI();
            }
        }
        else if (Master.GameVersion == 9)
        {
            PaymentManager.getInstance.PayBuyLife();
        }
        else
        {

            if (Master.GameVersion == 8 && !PlaneMaster.isInfinity)
            {
                 self.DisplayNewConfirmReviveUI();
            }
            else
            {
                PaymentManager.getInstance.PayBuyLife();
            }
        }
    }
    public void DisplayNewActiveGameUI()
    {
        ShowPanel(NewActiveGameUI);
    }
    public void DisplayBuyLevelUI()
    {     
        ShowPanel(BuyLevelUI);
    }
    public void DisplayUploadScoreUI()
    {
        UIManager.UIStated = UIState.UploadScore;
        ShowPanel(UploadScoreUI);
    }
    public void DisplayHelpUI()
    {
        UIManager.UIStated = UIState.help;
        ShowPanel(HelpUI);
    }
    /// <summary>
    /// Opening the infinity info screen also resets the player data.
    /// </summary>
    public void DisplayInfinityLevelUI()
    {
         UIManager.UIStated = UIState.InfinityInfo;
        ShowPanel(InfinityLevelUI);
        PlaneMaster.NewPlayerData();
    }
    public void DisplayTeamLeaderboardUI()
    {
        UIManager.UIStated = UIState.TeamLeardboard;
        ShowPanel(TeamLeadboardUI);
    }
    /// <summary>
    /// Stores the current game state in InfinityLevel.preGameState so that HideActiveTip can put it
    /// back, then pauses.
    /// </summary>
    public void DisplayActiveGameUI()
    {
        InfinityLevel.preGameState = Master.gameState;
        Master.gameState = GameState.Pause;
        ShowPanel(ActiveGameUI);
    }
    /// <summary>
    /// The panel is shown first, then its UploadScoreResult component receives the message.
    /// </summary>
    public void DisplayUploadResult(string msg)
    {
        ShowPanel(UploadResultUI);
        UploadResultUI.GetComponent<UploadScoreResult>().SetUp(msg);
    }
    public void DisplayUploadActivityScoreResultUI(string msg)
    {
        print("DisplayUploadActivityScoreResultUI:" + msg);
        ShowPanel(UploadActivityScoreResultUI);
        UploadActivityScoreResultUI.GetComponent<UploadActivityScoreResult>().SetUp(msg);
    }
    public void DisplayConfirmMainMenu()
    {       
        ShowPanel(ConfirmMainMenu);
    }
    /// <summary>
    /// The show path bypasses ShowPanel: it puts x back to 0 and lets TweenInPanel drop the panel
    /// in from the top. The hide path uses HidePanel.
    /// </summary>
    public void DisplayNoticeUI(bool show)
    {
        if(show)
        {
           
            NoticeUI.transform.localPosition = new Vector3(0, NoticeUI.transform.localPosition.y, NoticeUI.transform.localPosition.z);
            StartCoroutine("TweenInPanel", NoticeUI);
        }
        else
        {
            HidePanel(NoticeUI);
        }
    }
     /// <summary>
     /// Same slide-in as the notice panel, but it also pauses the game.
     /// </summary>
     public void DisplayBoxPromotUI(bool show)
    {
        if (show)
        {
            Master.gameState = GameState.Pause;
            BoxPromotUI.transform.localPosition = new Vector3(0, BoxPromotUI.transform.localPosition.y, BoxPromotUI.transform.localPosition.z);
            StartCoroutine("TweenInPanel", BoxPromotUI);
        }
        else
        {
            HidePanel(BoxPromotUI);
        }
    }
    public void DisplayLotteryUI()
    {
        UIManager.UIStated = UIState.LotteryUI;
        ShowPanel(LotteryUI);
    }
    public void DisplayComfirmLevelMode()
    {
        ShowPanel(ComfirmLevelMode);
    }
    public void DisplayConfirmReviveUI()
    {
        UIManager.UIStated =UIState.ConfirmRevive;
        ShowPanel(ConfirmReviveUI);
    }

    public void DisplayConfirmDowloadJoyUI()
    {
        ShowPanel(ComfirmDowloadJoyUI);
    }
    public void DisplayActivityRoomsUI()
    {
        UIManager.UIStated = UIState.ActivityRooms;
        ShowPanel(ActivityRoomsUI);
    }
    public void DisplayJoinActivityUI(ActivityRoomInfo roomInfo)
    {
        ShowPanel(JoinActivityUI);
        JoinActivityUI.GetComponent<JoinActivity>().SetUp(roomInfo);
    }
    public void DisplaySingleDialogUI(string info)
    {
        ShowPanel(SingleDialogUI);
        SingleDialogUI.GetComponent<SingleDialog>().SetUp(info);
    }
    public void DisplayChargeCoinUI(string info)
    {
        ShowPanel(ChargeCoinUI);
        ChargeCoinUI.GetComponent<ChargeCoinUI>().SetUp(info);
    }
    public void DisplayPayActiveGameUI()
    {
        ShowPanel(PayActiveGameUI);
    }
    public void DisplayNewConfirmReviveUI()
    {
        ShowPanel(NewConfirmReviveUI);
    }
    /// <summary>
    /// Shows the panel and starts the timer in NetConneting, which closes the panel itself after a
    /// timeout.
    /// </summary>
    public void ShowNetConneting(string msg = "正在连接...")
    {
        ShowPanel(NetConnetingUI);
        NetConnetingUI.GetComponent<NetConneting>().StartConnet(msg);
    }
    /// <summary>
    /// Leaves the panel up. NetConneting shows msg and hides the panel 1.5 s later.
    /// </summary>
    public void HideNetConnetingDelay(string msg = "连接失败...")
    {
        NetConnetingUI.GetComponent<NetConneting>().HideDelay(msg);
    }
    /// <summary>
    /// Closes the panel at once, with no delay.
    /// </summary>
    public void HideNetConneting()
    {
        HidePanel(NetConnetingUI);
    }
    public void HideAbout()
    {
        DisplayMainMenuUI();
        HidePanel(AboutUI);
    }
    public void HideLotteryUI()
    {
        DisplayMainMenuUI();
        HidePanel(LotteryUI);
    }
	/// <summary>
	/// The level-select panel closes and the main menu reopens, which also sets the MainMenu state.
	/// </summary>
	public void backToMain()
	{
        HidePanel(ChooseLevelUI);
        DisplayMainMenuUI();
	}
	void gotoSelectPlane()
	{
        ShowPanel(ChoosePlaneUI);
        HidePanel(ChooseLevelUI);
        UIManager.UIStated = UIState.SelectPlane;
	}
	void backToChooseLevel()
	{
        HidePanel(ChoosePlaneUI);
        ShowPanel(ChooseLevelUI);
        UIManager.UIStated = UIState.SelectLevel;
	}
    void HideHelp()
    {
        HidePanel(HelpUI);
        DisplayMainMenuUI();
    }
	/// <summary>
	/// Closes plane select and marks the Loading state without opening the loading panel.
	/// </summary>
	void gotoMainGame()
	{
       
            HidePanel(ChoosePlaneUI);
            UIManager.UIStated = UIState.Loading;
		
		
	}
	/// <summary>
	/// Shows the pause panel, then records the GamePause state and pauses the game.
	/// </summary>
	public void GamePause()
	{
        DisplayGamePauseUI();
        UIManager.UIStated = UIState.GamePause;
        Master.gameState = GameState.Pause;
	}  

	void ChooseLevelNextLevel()
	{	
	}
	void ChooseLevelPreLevel()
	{
	}
    /// <summary>
    /// Restores the state saved by DisplayActiveGameUI. If UIStated is BuyPlaneLife, it instead
    /// ends the run: mission failed, GameOver, and a load of LevelNull, which overrides the
    /// restored state.
    /// </summary>
    public void HideActiveTip()
    {
        Master.gameState = InfinityLevel.preGameState;
        if(UIManager.UIStated == UIState.BuyPlaneLife)
        {
            UIManager.UIStated = UIState.GameOver;
            self.DisplayMissionFailed();
            Master.gameState = GameState.GameOver;
            Application.LoadLevel("LevelNull");
        }
        HidePanel(ActiveGameUI);
    }
    /// <summary>
    /// Unlike HidePanel, this deactivates even when the panel is already off and does not record it
    /// in hidePanel.
    /// </summary>
    public void HidePanelNow(GameObject panel)
    {
        panel.SetActiveRecursively(false);
        panel.transform.localPosition = new Vector3(-4000,panel.transform.localPosition.y,panel.transform.localPosition.z);
    }
    /// <summary>
    /// Does nothing for an inactive panel, so repeat calls have no effect. The x = -4000 offset is
    /// undone by ShowPanel's x = 0.
    /// </summary>
    public void HidePanel(GameObject panel)
    {
        if (panel.active)
        {
            NGUITools.SetActive(panel,false);
            panel.transform.localPosition = new Vector3(-4000, panel.transform.localPosition.y, panel.transform.localPosition.z);
            hidePanel = panel;           
        }      
    }

    /// <summary>
    /// Slides hidePanel to x = -4000 over 0.5 s, then deactivates it after one second.
    /// </summary>
    IEnumerator TweenOutPanel()
    {
        TweenPosition.Begin(hidePanel,0.5f,new Vector3(-4000, hidePanel.transform.localPosition.y, hidePanel.transform.localPosition.z));
        yield return new WaitForSeconds(1);
        NGUITools.SetActive(hidePanel,false);
    }
    /// <summary>
    /// Puts the panel at y = Screen.height, activates it, and eases it to (0, 0) over 0.3 s. The
    /// single yield just ends the coroutine after one frame.
    /// </summary>
    IEnumerator TweenInPanel( GameObject panel)
    {       
        panel.transform.localPosition = new Vector3(0, Screen.height, panel.transform.localPosition.z);
        NGUITools.SetActive(panel,true);
        TweenPosition.Begin(panel,0.3f, new Vector3(0,0, panel.transform.localPosition.z)).method = UITweener.Method.EaseInOut; 
        yield return true;   
    }
     /// <summary>
     /// Same as TweenInPanel, but the panel enters from x = Screen.width instead of from above.
     /// </summary>
     IEnumerator TweenInPanelLeft(GameObject panel)
    {       
        panel.transform.localPosition = new Vector3(Screen.width, 0, panel.transform.localPosition.z);
        NGUITools.SetActive(panel,true);
        TweenPosition.Begin(panel,0.3f, new Vector3(0,0, panel.transform.localPosition.z)).method = UITweener.Method.EaseInOut; 
        yield return true;   
    }
    /// <summary>
    /// Eases the panel to x = -Screen.width over 0.2 s and waits 0.3 s so the tween completes
    /// before HidePanel deactivates it.
    /// </summary>
    IEnumerator TweenOutPanelRight(GameObject panel)
    {
       
        TweenPosition.Begin(panel, 0.2f, new Vector3(-Screen.width, 0, panel.transform.localPosition.z)).method = UITweener.Method.EaseInOut; 
        yield return new WaitForSeconds(0.3f);
        HidePanel(panel);
    }
    /// <summary>
    /// Reset is sent only when the panel goes from inactive to active. Activation must come first
    /// because GetComponentInChildren skips inactive objects by default. SendMessage on the found
    /// component reaches every script on that component's GameObject.
    /// </summary>
    public void ShowPanel(GameObject panel)
    {
        if (!panel.active)
        {
            panel.SetActiveRecursively(true);
            panel.transform.localPosition = new Vector3(0, panel.transform.localPosition.y, panel.transform.localPosition.z);
            if (panel == ChooseLevelUI)
            {
                panel.GetComponentInChildren<ChooseLevelPanel>().SendMessage("Reset");
            }
            else
                if (panel == ChoosePlaneUI)
                {
                    panel.GetComponentInChildren<ChoosePlanePanel>().SendMessage("Reset");
                }
                else
                    if (panel == LoadingLevelUI)
                    {
                        panel.GetComponentInChildren<LoadinglevelUI>().SendMessage("Reset");
                    }
                    else
                        if (panel == LevelCompleteUI)
                        {
                            panel.GetComponentInChildren<LevelCompleteUI>().SendMessage("Reset");
                        }
        }
    }
    public void SureNewGame()
    {
        ShowPanel(ChooseLevelUI);
        HidePanel(MainMenuUI);
        // The confirmation dialog is closed immediately, without HidePanel's active check.
        HidePanelNow(ConfirmNewUI);
        UIManager.UIStated = UIState.SelectLevel;
        // A new game is no endless run, whatever screen the player backed out of.
        PlaneMaster.isInfinity = false;
        startInfinity = false;
        // Starts a clean run: the player data is rebuilt and the skill cooldown is set to 0.
        PlaneMaster.NewPlayerData();
        PlaneSkill.coolDown = 0;
    }
    public void CancelNewGame()
    {
        HidePanel(ConfirmNewUI);
    }
    /// <summary>
    /// Swaps the infinity info panel for the activity rooms list.
    /// </summary>
    public void ShowActivityRooms()
    {
        UIManager.UIStated = UIState.ActivityRooms;
        HidePanel(InfinityLevelUI);
        ShowPanel(ActivityRoomsUI);
    }
    /// <summary>
    /// Action code 104 is recorded before the activity page opens.
    /// </summary>
    public void showActivityPage()
    {
      CommunityInsUnity.Instance.recordPlayerAction(104);
      CommunityInsUnity.Instance.showActivityPage (); 
    }
    /// <summary>
    /// The four showAwardPage methods differ only in the page number they pass, from 1 to 4.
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
    public void EditUserInfo()
    {
        // Skipped for versions 4 and 5.
        if(Master.GameVersion != 4 && Master.GameVersion != 5){
            print("EditUserInfo");
            CommunityInsUnity.Instance.EditUserInfo ();
        }
    }
    public void OnCancelLevelMode()
    {
        self.HidePanel(self.ComfirmLevelMode);
    }
    /// <summary>
    /// Closes the mode confirmation, opens the loading screen, selects index 0 in PlaneMaster and
    /// recalculates its attributes.
    /// </summary>
    public void OnGotoLevelMode()
    {
        self.HidePanel(self.ComfirmLevelMode);
        self.DisplayLoadingLevelUI();
        UIManager.UIStated = UIState.Loading;
        PlaneMaster.Index = 0;
        PlaneMaster.CalculateAttribute();
    }
}
