/*
 * Drives the loading screen. Each frame, Update takes one of three paths: the infinity scene, a
 * downloaded level bundle for GameVersion 6 beyond level 2, or a built-in scene by index. It
 * starts that load once, behind the _isLoading flag, and shows progress on the bar. When loading
 * ends, the button gets its start label; after a download failure, ShowDownloadError turns it into
 * a back button. EnterGame then either returns to the menus or starts the run, and clears the
 * flags so the next showing begins a new load.
 */
using UnityEngine;
using System.Collections;

public class LoadinglevelUI : MonoBehaviour {
	private bool    _isLoading;
	private bool    _isLoadingLevelAsset;
 	private bool    _isLoadingLevel;
  	private bool 	_downloadError;
 	private AsyncOperation loadlevelAsync;
	public UISlider loadingBar;//加载进度条
	public UIButton okBtn;//点击按钮
	public UILabel loadingTips;//tips
	public UILabel okBtnLable;//按钮名称
	public UILabel skill1Num;//技能一剩余
	public UILabel skill2Num;//技能二剩余
	public UILabel skill3Num;//技能三剩余
	public UILabel skill4Num;//技能四剩余
	//关卡信息
	private string Server = string.Empty;
	private string fileName = string.Empty;
	/// <summary>
	/// The array is indexed by _levelIndex, so entry 1 is level 1; the bundle file name is the
	/// entry plus ".unity3d".
	/// </summary>
	private string[] LevelNames =  {"LevelManager","Level01_01","Level02_01","Level02_02","Level02_03",
   "Level03_01","Level03_02","Level03_03","Level04_01","Level04_02","Level04_03","Level05_01","Level05_02","Level05_03",
								    "Level06_01","Level06_02","Level06_03","InfinitLevel"};
	private string curLevelName;
	//下载器
	private  WWW download;
	//下载的资源
	private AssetBundle assetBundle;
	public  static WWW levelAssetDownload =null;
	private  AssetBundle levelAssetBundle ;
	
	
	//游戏简介显示
	private string[] tips={"关闭音乐会使游戏更流畅",
						   "点击游戏界面的设置按钮，可以调节游戏品质，品质越低游戏越流畅",
						   "游戏中子弹分为W，M，T三种类型",
						   "装备相同类型的子弹可以升级火力",
						   "游戏中接到技能存储在下方的快捷栏中",
						   "子弹升级到顶级后会有持续数秒的暴走状态",
						   "商店中可以升级各项技能的效果"};
	public UILabel loadingTip;
	public UISprite loadingAnim;
 
	// Use this for initialization
	void Start () {
		Reset();
	}
	
	void Reset()
	{
		loadingBar.sliderValue = 0f;
		okBtn.gameObject.SetActiveRecursively(false);
		// Random.Range with int bounds excludes the upper bound, so any of the seven tips can be
		// picked.
		loadingTips.text = tips[Random.Range(0,tips.Length)];
 		loadingTip.text = "游戏加载中...";
		loadingAnim.gameObject.active = true;
		
		print("Loading level :  UIManager._levelIndex:"+UIManager._levelIndex);		
	}
	// Update is called once per frame
	void Update () {
 		skill1Num.text = PlaneMaster.SkillElectronicNum.ToString();
   		skill2Num.text = PlaneMaster.SkillFissionNum.ToString();
   		skill3Num.text = PlaneMaster.SkillSelfHealingNum.ToString();
   		skill4Num.text = PlaneMaster.SkillShieldNum.ToString();
		//检测是否进入无限关卡
		if(NGUIManager.startInfinity)
		{
 			if(!_isLoading)
			{
				// _isLoading stays true until EnterGame toggles it back, so the load starts only
				// once per showing.
				_isLoading = !_isLoading;
				okBtn.gameObject.SetActiveRecursively(false);
				loadingBar.sliderValue = 0f;
				loadlevelAsync = Application.LoadLevelAsync("InfinitLevel");			
 				BulletMaster.reset();//01202013
 			}
			if(Application.isLoadingLevel && loadlevelAsync!=null)
			{
				loadingBar.sliderValue = loadlevelAsync.progress;
			}else if(loadlevelAsync!=null && loadlevelAsync.isDone)
			{
				loadingBar.sliderValue = 1f;
				okBtnLable.text = "出击";
 				loadingTip.text = string.Empty;
				loadingAnim.gameObject.active = false;
   				okBtn.gameObject.SetActiveRecursively(true);
			}
		}
		//检测是否开启后1-6关
		else if(Master.GameVersion==6 && UIManager._levelIndex >2)
		{
			if(!_isLoading)
			{
				_isLoading = !_isLoading;
				fileName = LevelNames[UIManager._levelIndex]+".unity3d";
				_isLoadingLevel = true;
 				StartCoroutine("StartDownload");
			}
			if(download !=null && _isLoadingLevel)
			{
				// The bar is split in halves: download progress fills 0 to 0.5 and scene loading
				// fills 0.5 to 1. So 0.6 downloaded shows 0.3, and 0.4 loaded shows 0.7.
				loadingBar.sliderValue = download.progress/2f;
			}
			if(Application.isLoadingLevel && loadlevelAsync!=null)
			{
				loadingBar.sliderValue = 0.5f+loadlevelAsync.progress/2f;
			}else if(loadlevelAsync!=null && loadlevelAsync.isDone)
			{
				loadingBar.sliderValue = 1f;
				okBtnLable.text = "出击";
				loadingTip.text = string.Empty;
				loadingAnim.gameObject.active = false;
 				okBtn.gameObject.SetActiveRecursively(true);
			}
		}
		//普通关卡加载
		else 
		{
			if(!_isLoading)
			{
				_isLoading = !_isLoading;
				 
				 
				 

				okBtn.gameObject.SetActiveRecursively(false);
				loadingBar.sliderValue = 0f;
				loadlevelAsync = Application.LoadLevelAsync(UIManager._levelIndex);
 				BulletMaster.reset();//01202013
			}
			if(Application.isLoadingLevel)
			{
				loadingBar.sliderValue = loadlevelAsync.progress;
			}else if(Application.loadedLevel != UIManager._levelIndex)//兼容android 消失BUG
			{
				okBtn.gameObject.SetActiveRecursively(false);
				loadingBar.sliderValue = 0f;
				loadlevelAsync = Application.LoadLevelAsync(UIManager._levelIndex);
			}
			
			
			
			// Readiness is judged by the loaded scene index, not by the async operation.
			if(Application.loadedLevel==UIManager._levelIndex)
			{
				loadingBar.sliderValue = 1f;
				okBtnLable.text = "出击";
				loadingTip.text = string.Empty;
				loadingAnim.gameObject.active = false;
  				okBtn.gameObject.SetActiveRecursively(true);
 			}
			
		}
	}
	/**
	*下载无限关卡
	*/
	public IEnumerator DownloadInfinitLevel()
	{
		// Load'le level
		if(assetBundle)
		{
			assetBundle.Unload(true);
			assetBundle=null;
		}		

		download = WWW.LoadFromCacheOrDownload(LevelAssetManager.ServerUrl+"InfinitLevel.unity3d",2);
	 	yield return download;
		if(download.error!=null)
		{
		    ShowDownloadError();
		}else
		{   
			_isLoadingLevel = false ;
			assetBundle = download.assetBundle;
			download = null;
			loadlevelAsync = Application.LoadLevelAsync("InfinitLevel");
		}

	}
	
	/**
	  *下载加载关卡相关资源
	  */
	public IEnumerator StartDownload()
	{
		// Load'le level
		
		if(assetBundle)
		{
			assetBundle.Unload(true);
			assetBundle=null;	
							
		}		
		
 		download = WWW.LoadFromCacheOrDownload(LevelAssetManager.ServerUrl+fileName,25);
										
 		yield return download;
		
		if(download.error!=null)
		{
		    ShowDownloadError();
		}else
		{   _isLoadingLevel = false ;
			assetBundle = download.assetBundle;
			download = null;
 		    loadlevelAsync = Application.LoadLevelAsync(LevelNames[UIManager._levelIndex]);
		}
	}
	
	public IEnumerator StartDownloadLevelAsset()
	{
		// Load'le level
		if(levelAssetBundle)
		{
			levelAssetBundle.Unload(true);
			levelAssetBundle = null;
		}
		print(LevelAssetManager.ServerUrl+fileName);
		levelAssetDownload = WWW.LoadFromCacheOrDownload(LevelAssetManager.ServerUrl+fileName,23);
	 	yield return levelAssetDownload ;
		if(levelAssetDownload.error!=null)
		{
			// The failed request is copied into download because ShowDownloadError reads the error
			// from that field.
			download = levelAssetDownload;
		    ShowDownloadError();
		    yield break;
		}
  		levelAssetBundle = levelAssetDownload.assetBundle;
  		Instantiate(levelAssetBundle.mainAsset);//instantiate at the currect level----Level010
		 
		loadingBar.sliderValue = 1f;
		okBtnLable.text = "出击";
		okBtn.gameObject.SetActiveRecursively(true);
		
	
	}
	
	/**
	 * 进入游戏
	 * */
	public void EnterGame()
	{
			// After a download failure, the player goes back to activity rooms or level selection
			// with fresh player data and no cooldown.
			if(_downloadError)
			{
					UIManager.UIStated = UIState.SelectLevel;
 			     	PlaneMaster.NewPlayerData();
  			    	PlaneSkill.coolDown = 0f;
					NGUIManager.self.HidePanel(gameObject);

					if(PlaneMaster.isInfinity)
					{
						NGUIManager.self.DisplayActivityRoomsUI();
					}else
					{
						NGUIManager.self.DisplayChooseLevels();
					}	
 					_downloadError = false;
					
 			}else{	
					// Level 1 and infinity runs start directly; other levels first open the shop
					// on page 1, with the game paused.
					if(UIManager._levelIndex ==1  || PlaneMaster.isInfinity )
					{
 						Master.gameState = GameState.Running;
						PlaneMaster.NewPlayerData();
						NGUIManager.PreUIState = UIState.Loading;
  						NGUIManager.self.HidePanel(gameObject);
				      	NGUIManager.self.DisplayGameRunUI();					
  					}else
					{
						 PlaneMaster.NewPlayerData();
						 NGUIManager.self.HidePanel(gameObject);
						 NGUIManager.PreUIState = UIState.Loading ;
						 ShopUI.curPage = 1;
						 NGUIManager.self.DisplayShopUI();
						 Master.gameState = GameState.Pause;
 					}
					//试你玩不能显示颜色
					Save.savePlayerDate();
					PlaneMaster.PlaneBirth();
			
			}
			//状态复位
			_isLoading = !_isLoading ;
			_isLoadingLevel = false ;
			_isLoadingLevelAsset = false ;
		 
			loadlevelAsync = null ;
			loadingTips.text = string.Empty ;
		 	loadingAnim.gameObject.active = false;
		if(PlaneMaster.isInfinity){
	 		InfinitLevelNpcCreate.active = true; 
 		}	
 	}
	
	//下载失败逻辑
	public void ShowDownloadError()
	{
		print(download.error);
		loadingTips.text = "下载失败,请检查网络连接是否可用";
		loadingAnim.gameObject.active = false;
		// The same button now works as a back button, and _downloadError makes EnterGame take the
		// return path.
		okBtn.gameObject.SetActiveRecursively(true);
		_downloadError = true;
		okBtnLable.text = "返回";
	}
	/**
	*技能购买
	*
	**/
	
	
	public void BuySkill1()
	{
 		// skillId is set first so that it is already in place when PayBuySkill runs.
 		BuySkill.skillId = 1;
		PaymentManager.getInstance.PayBuySkill();
	}
	public void BuySkill2()
	{
 		BuySkill.skillId = 2;
		PaymentManager.getInstance.PayBuySkill();
 	}
	
	public void BuySkill3()
	{
  		BuySkill.skillId = 3;
		PaymentManager.getInstance.PayBuySkill();
  	}
	public void BuySkill4()
	{
  		BuySkill.skillId = 4;
		PaymentManager.getInstance.PayBuySkill();
   	}		
}
