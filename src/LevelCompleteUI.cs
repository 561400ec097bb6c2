/*
 * Runs the level-complete screen. Each frame, Update counts the enemy, destroyed, money and score
 * labels up to their totals one field at a time. A coroutine then lights stars one by one from the
 * destroy percentage, saves the star count and shows the play and award buttons. The play button
 * saves progress, moves on to the next level or back to the main menu, and calls Reset to prepare
 * the next showing.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteUI : MonoBehaviour {
	public UILabel levelEnemy;
	public UILabel destroyEnemy;
	public UILabel money;
	public UILabel totalScores;
	public UISprite[] starts;
	public UIButton playBtn;
	public UIButton getAward;
	public UISprite getAwardIcon;
	public UILabel[] awardNum;
	/// <summary>
	/// Holds five entries per level, in the order coins, electronic, fission, self-healing and
	/// shield counts: 80 entries for levels 1 to 16. Level 3 reads indices 10 to 14, giving 100
	/// coins and one fission skill.
	/// </summary>
	public int[] awardList={ 100,0,0,0,0,     0,1,0,0,0,    100,0,1,0,0,     0,0,0,1,1,    100,2,0,0,0,
							 200,0,0,0,1,     0,1,0,1,1,    0,0,2,2,1,       300,2,0,0,0,  300,0,0,0,1,
							 500,0,0,0,0,     0,0,3,2,0,    500,3,0,0,0,     500,0,3,3,0,  0,4,4,0,4,
							 0,5,5,0,5,
							};
	
	//星级显示控制
	private bool showStar;
	private int curStar;
	//显示数据控制
	private int leveli;
	private int destroyi;	
	private int moneyi;	
	private int scorei;
	// Use this for initialization
	void Start () {
		Reset();
	}
	void Reset()
	{
		showStar = false;
		curStar = 0;
		for(int i=0; i<5; i++)
		{
			starts[i].color = new Color(0.1f,0.1f,0.1f,1);
		}
		leveli = 0;
		destroyi = 0;
		moneyi = 0;
		scorei = 0;
		levelEnemy.text = totalScores.text = money.text = destroyEnemy.text = string.Empty;
		
		print("LevelCompleteUI :  UIManager._levelIndex:" + UIManager._levelIndex);
		CommunityInsUnity.Instance.recordPlayerAction(-UIManager._levelIndex);
		
 		if(UIManager._levelIndex == 1 &&  PlaneMaster.isActiveGame==0 
		   && Master.GameVersion !=3 && Master.GameVersion !=9  && Master.GameVersion !=4 && Master.GameVersion !=6
 		)
		{
			PaymentManager.getInstance.BuyLevel();
			PaymentManager.ActiveId = 103;
		}
		//Display award.
		for(int i=0;i<awardNum.Length;i++)
		{
			awardNum[i].text = awardList[(UIManager._levelIndex-1)*5+i].ToString();
		}
	}
	
	void OnEnable()
	{
		// Both buttons stay hidden until the star animation finishes and shows them again.
		playBtn.gameObject.SetActiveRecursively(false);
		getAward.gameObject.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () {
 		//通关关卡所杀怪物数
		if(leveli < UIManager.levelEnemyNum)
		{
			levelEnemy.text = leveli.ToString();
			if(UIManager.levelEnemyNum - leveli >10)
			{
				leveli = leveli+10;
			}else
			{
				leveli++;
			}
 			return ;
		}
		else
		{
		 	levelEnemy.text = UIManager.levelEnemyNum.ToString();
		}
		//通关关卡毁灭怪物数
		if(destroyi < UIManager.destroyEnemyNum)
		{
			destroyEnemy.text = destroyi.ToString();
			if( UIManager.destroyEnemyNum - destroyi > 10 )
			{
				destroyi = destroyi+10;
			}else
			{
				destroyi++;
			}
			return ;
			
		}
		else
		{
		 	destroyEnemy.text = UIManager.destroyEnemyNum.ToString();
		}
		//获得金币数
		if(moneyi < PlaneMaster.Money)
		{
			money.text = moneyi.ToString();
			// Money and score use steps of 1000, 100, 10 or 1, chosen by the gap that remains.
			if(  PlaneMaster.Money - moneyi > 1000)
			{
				moneyi = moneyi+1000;
			}
			else if( PlaneMaster.Money - moneyi > 100)
			{
				moneyi = moneyi+100;
			}
			else if( PlaneMaster.Money - moneyi > 10)
			{
				moneyi = moneyi+10;
			}else
			{
				moneyi++;
			}
			return ;
		}
		else
		{
 		 	money.text = PlaneMaster.Money.ToString();
		}
		//总积分
		if(scorei < PlaneMaster.TotalScores)
		{
			totalScores.text = scorei.ToString();
			if( PlaneMaster.TotalScores - scorei >1000)
			{
				scorei = scorei + 1000;
			}
			else if( PlaneMaster.TotalScores - scorei >100)
			{
				scorei = scorei + 100;
			}
			else if( PlaneMaster.TotalScores - scorei >10)
			{
				scorei = scorei + 10;
			}else
			{
				scorei++;
			}
			return ;
		}
		else
		{
			totalScores.text = PlaneMaster.TotalScores.ToString();
		}
		//获得星级显示动画，从后到前依次显示，不能显示需将图片更改为白色
		if(!showStar)
		{
			// Setting showStar stops Update from starting the coroutine again; the coroutine
			// clears it after each lit star to ask for the next one.
			StartCoroutine("DisplayStarAnim");
			showStar = true;
		}
	}

	
	IEnumerator DisplayStarAnim()
	{
		//时间间隔
		yield return new WaitForSeconds(0.2f);
		if(UIManager.levelEnemyNum >0)
		{
			// Star n, counting from 1, lights when the destroy percentage is at least n*17. For
			// example, 40 destroyed out of 50 is 80, which lights four stars, since 68 <= 80 < 85.
			int completeness= (int)((float)UIManager.destroyEnemyNum/UIManager.levelEnemyNum*100);
			if(completeness >= (curStar+1)*17)
			{
				starts[curStar].color = new Color(1f,1f,1f,1);
				TweenScale.Begin(starts[curStar].gameObject,0.1f, new Vector3(65f,65f,1f));
				yield return new WaitForSeconds(0.1f);
				TweenScale.Begin(starts[curStar].gameObject,0.2f, new Vector3(50f,50f,1f));
			}else
			{
				starts[curStar].color = new Color(0.1f,0.1f,0.1f,1);
				// At the first unlit star, curStar is set to 5 so that the increment below ends
				// the sequence.
				curStar = 5;
			}
			curStar++;
			if(curStar < 5)
			{
				showStar = false;
			}else
			{
				playBtn.gameObject.SetActiveRecursively(true);
				CheckLevelAward();
			}
		}else
		{
			// With no enemies in the level there is no percentage, so no star lights and the
			// buttons appear at once.
			playBtn.gameObject.SetActiveRecursively(true);
			CheckLevelAward();
		}
		//星星数记录保存
		Save.setLevelStar(UIManager._levelIndex,getStarNum());
	}
	/**
	 * 按钮控制，返回菜单界面
	 * */
	void PlayButtonClick()
	{
		Save.setLevelStar(UIManager._levelIndex,getStarNum());
 		NGUIManager.self.HidePanel(gameObject);
		UIManager.levelEnemyNum = 0;
 		UIManager.destroyEnemyNum = 0;

		// Above 16, the game returns to the main menu and resets. At 16 with lostLevelLuck 0,
		// progress is saved and level selection opens without moving the index. Otherwise the
		// index advances, up to 16 at most.
		if(UIManager._levelIndex > 16) 
		{
			UIManager.UIStated = UIState.MainMenu;
			NGUIManager.self.DisplayMainMenuUI();
			
			PlayerPrefs.SetInt("isSave", 0);
			Master.gameState = GameState.Ready;
			UIManager.self.ResetGUIData();	
		}else
		{	
			UIManager._levelLock[UIManager._levelIndex] = true;
			//通过1-6，开始第二分段，进入此时保存数据，此次无返回主界面按钮
		   if(UIManager._levelIndex ==16 &&  PlaneMaster.lostLevelLuck == 0) 
		   {
		   		Save.savePlayerDate();
				Save.setIntegral();
				
				ChooseLevelPanel.curLevel = UIManager._levelIndex;
				UIManager.UIStated = UIState.SelectLevel;
				NGUIManager.self.DisplayChooseLevels();
		   }
			else 
			{
				Save.savePlayerDate();
				Save.setIntegral();
				// Level 16 is the last: there is no next level to move on to.
				if(UIManager._levelIndex < 16)
			 		UIManager._levelIndex++;
				ChooseLevelPanel.curLevel = UIManager._levelIndex;
				UIManager.UIStated = UIState.SelectLevel;
				NGUIManager.self.DisplayChooseLevels();
			}
		}
		UIManager.self.saveLevelLockIndex();
		Reset();
	}
	
	void CheckLevelAward()
	{
		// The icon shows one of three states: already claimed, claimable with five stars, or not
		// yet earned. The button is visible in all three.
		if(Save.levelAward[UIManager._levelIndex-1]==1)
		{
			getAward.gameObject.SetActiveRecursively(true);
			getAwardIcon.spriteName="127";
			return;
		}else
		if(Save.levelStar[UIManager._levelIndex-1]== 5)
		{
				getAwardIcon.spriteName="126";
				getAward.gameObject.SetActiveRecursively(true);
				
		}else {
				getAwardIcon.spriteName="125";
				getAward.gameObject.SetActiveRecursively(true);
		}
		for(int i=0;i<awardNum.Length;i++)
		{
 			awardNum[i].text = awardList[(UIManager._levelIndex-1)*5+i].ToString();
		}
 	}
	
	/*
	 * buttonevent on getAward--getAwardIcon
	 * 
	 * */
	void OnGetAward()	 
	{
		// The award is granted only once: it needs five stars and no earlier claim, after which
		// Save.setLevelAward records it and CheckLevelAward switches to the claimed icon.
		if(Save.levelAward[UIManager._levelIndex-1] !=1
		&& Save.levelStar[UIManager._levelIndex-1]== 5)
		{
			PlaneMaster.Money +=awardList[(UIManager._levelIndex-1)*5];
			PlaneMaster.SkillElectronicNum += awardList[(UIManager._levelIndex-1)*5+1];
			PlaneMaster.SkillFissionNum += awardList[(UIManager._levelIndex-1)*5+2];
			PlaneMaster.SkillSelfHealingNum +=awardList[(UIManager._levelIndex-1)*5+3];
			PlaneMaster.SkillShieldNum += awardList[(UIManager._levelIndex-1)*5+4];	
 		    Save.SaveSkillNum(); //saveData;
			
			Save.setLevelAward(UIManager._levelIndex);
			CheckLevelAward();
			
 		}
		
		
	}
	private int getStarNum(){
		int completeness= (int)((float)UIManager.destroyEnemyNum/UIManager.levelEnemyNum*100);
		// Scanning from 5 down returns the highest star count whose threshold is met: 84 percent
		// gives 4, and 16 percent gives 0.
		for(int i=5;i>=0;i--)
		{
			if(completeness >= i*17)
			{			
				return i;
			}
		}
		return 0;
	}
}
