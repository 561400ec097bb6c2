/*
 * Takes string callbacks sent to this object by method name, mostly JSON carrying an integer
 * "status" field, and turns them into game actions. These cover leaderboard data, score results,
 * user info, coin and item grants, and jumps into activity rooms, level selection or the shop.
 * Most handlers check UIManager.UIStated first, so a reply that arrives after the player has left
 * the matching screen is dropped. Results go to other screens through their static self or
 * Instance fields, and coin and skill counts are changed directly on PlaneMaster's static fields.
 */
using UnityEngine;
using LitJson;

public class JavaInterface : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
		// DontDestroyOnLoad keeps this object alive across scene loads, so callbacks sent to it by
		// name still find a receiver after the level changes.
		DontDestroyOnLoad(gameObject);
	}
	
	
	//---------test call  from unity-------------//
	void showMessage(string str = "Message")
	{
		 InfinityLevel.self.SetLeaderboardData(str);
	}
	
	void getCountryRankCallback(string str)
	{
		 InfinityLevel.self.SetLeaderboardData(str);
		 NGUIManager.self.HideNetConneting();
	}
	/// <summary>
	/// Team data is applied, and the connecting indicator hidden, only while the team leaderboard
	/// screen is open; otherwise the reply is ignored and the indicator is left as it is.
	/// </summary>
	void getTearmRankCallback(string str)
	{
		if( UIManager.UIStated == UIState.TeamLeardboard)
		{
			TeamLeaderboard.self.SetLeaderboardData(str);
			NGUIManager.self.HideNetConneting();
		}
		
	}

	void commitScoreCallback(string str)
	{
		print("commitScoreCallback:"+str);
		// The result goes to the upload screen when that screen is open; in every other state it
		// goes to the revive dialog, and only that path clears ConfirmRevive.isLoading.
		if( UIManager.UIStated == UIState.UploadScore)
		{
			UploadScoreUI.self.SetMyrankData(str);
			return;
		}
		ConfirmRevive.self.SetMyrankData(str);
		ConfirmRevive.isLoading = false ;
	}
	
	//通知android submitScore -->doContinueCommitScore后 ，call unity to 
	void commiteScoreResultLeaderboard()
	{

	}
	
	
	void GetPlaneDataCallback(string str)
	{
			
			print("GetPlaneDataCallback:" + str );
	     
		   if( UIManager.UIStated == UIState.ActivityRooms)
         {
  		  	 ActivityRooms.self.SetActivityRooms(str);
   		  }		
	}
	
	void AddMoney(string money)
	{
	  print("AddMoney  PlaneMaster.Money:"+PlaneMaster.Money + "  money:" + money);
	  // The amount is applied only if the new balance stays above zero. For example, with Money at
	  // 50, "-30" gives 20, while "-50" or "-80" leaves 50 unchanged. The string must parse as an
	  // int.
	  if(PlaneMaster.Money + int.Parse(  money) >0)
	  {
   		  PlaneMaster.Money += int.Parse(  money) ;
	  }
	   
	}
	
	//====================JAVA CALL==========================//
	
	/**
	 * 获取玩家信息	
	 */
	void getUserInfoCallback(string str)
	{
		
		JsonData jd = JsonMapper.ToObject(str);
		int status = int.Parse(jd["status"].ToString());
		// Status 1 means success, and the "data" object is passed on re-serialized as JSON; any
		// other status hides the connecting indicator after a delay and shows a network-failure
		// message.
		if(	status == 1 )
		{
			 JoinActivity.self.getUserInfoCallback(jd["data"].ToJson());
			 NGUIManager.self.HideNetConneting();
		}
		else
		{
			//网络不稳定
			NGUIManager.self.HideNetConnetingDelay("网络连接失败！\n请检查设备网络连接！");
		}
	}
	/**
	 *打开团队排行版回调 
	 */
  	void onShowTearmCallback(string str)
    {
  		print("onShowTearmCallback:" + str );
 		JsonData jd = JsonMapper.ToObject(str);
		// Only an explicit status of -1 shows the failure dialog; every other status is ignored.
		if( jd["status"] != null && int.Parse(jd["status"].ToString())  == -1)
		{
  				NGUIManager.self.DisplaySingleDialogUI("网络连接失败!"); 
		 }
 		
     }
	/**
	 *打开无尽排行版回调 
	 */
   	void onShowInfinityCallback(string str)
    {
  		print("onShowInfinityCallback:" + str );
 		JsonData jd = JsonMapper.ToObject(str);
		if( jd["status"] != null && int.Parse(jd["status"].ToString())  == -1)
		{
  				NGUIManager.self.DisplaySingleDialogUI("网络连接失败!"); 
		 }
 		
     }

	
	
		/**
	 * 开始战斗 (无尽). 
	 */
	void StartChallenge(string str)
	{
 
		print("get StartChallenge:" + str);
		print("UIManager.UIStated :" + UIManager.UIStated);
		 
		 if( UIManager.UIStated == UIState.ActivityRooms )
		{
 			// The room's entry cost is charged here; if the player cannot afford it, nothing
 			// happens and no message is shown.
 			if(PlaneMaster.Money >= ActivityRooms.CurRoomInfo.money )
			{
				print("cost money:" + ActivityRooms.CurRoomInfo.money);
 					PlaneMaster.Money -= ActivityRooms.CurRoomInfo.money;
 					print("UIManager._levelIndex" + UIManager._levelIndex);
				    NGUIManager.self.HidePanel(NGUIManager.self.ActivityRoomsUI);
					// A positive level index goes straight to plane selection in infinity mode,
					// outside any activity; otherwise the level-mode confirmation is shown
					// instead.
					if(UIManager._levelIndex>0)
					{
			  			NGUIManager.startInfinity = true;
			  			PlaneMaster.isInfinity = true;
			  			PlaneMaster.isInActivity = false ;
			  			NGUIManager.self.ShowPanel(NGUIManager.self.ChoosePlaneUI);
			  		    UIManager.UIStated = UIState.SelectPlane;
 				    }
				else
				{
					NGUIManager.self.DisplayComfirmLevelMode();
				}	 
			}
 		}                                                                                   
		else if( UIManager.UIStated == UIState.MainMenu )//调用从桌面图标或推送进入的活动
		{ 
				// No cost is charged from the main menu; the activity rooms screen opens with
				// infinity mode set, and a later StartChallenge made while that screen is open
				// does the charging.
				PlaneMaster.isInfinity = true;
				NGUIManager.self.HideMainMenuUI();
				NGUIManager.self.DisplayActivityRoomsUI();
  		}
		
		
 	}
	
	/**
	 * 开始购买活动
	*/
	void StartCharge()
	{
		PaymentManager.getInstance.PayBuyCoin();
	}

 	void StartNormalLevel()
	{
		if( UIManager.UIStated == UIState.ActivityRooms )
		{
			NGUIManager.self.HidePanel(NGUIManager.self.ActivityRoomsUI);
		}

  		PlaneMaster.isInfinity = false ;
		PlaneMaster.NewPlayerData();
  		NGUIManager.startInfinity = false;
		Save.getLevelStar();
		UIManager.UIStated = UIState.SelectLevel ;
 		PlaneSkill.coolDown = 0f;
 		NGUIManager.self.DisplayChooseLevels();
 
 
 	}

	/**
	 *编辑用户信息回调
	 */
  	public void EditUserInfoCallback()
    {
		AccountManager.GetPlayerAccountInfo();
		//更新UI
		if(UIManager.UIStated == UIState.GameRun && GameRunPanel.self != null)
		{
			GameRunPanel.self.UpdateAvatar();
		}
     }
	/**
	 *主线界面进行渠道商活动
	 */

	public void StartPromotActivity(string json)
	{
 		print("StartPromotActivity:" + json);
		JsonData jd = JsonMapper.ToObject(json);
		int status = int.Parse(jd["status"].ToString());
		
		if( status !=1 )
		{
			return ;
		}
		
		JsonData item = jd["data"];
		// The numeric "type" is cast to PromotActivity. Values without a case fall to the empty
		// default, and nothing happens at all unless the main menu is showing.
		PromotActivity type =  (PromotActivity)int .Parse(item["type"].ToString());

		if ( UIManager.UIStated == UIState.MainMenu )
		{
			print("type:" + type 
			      + " PromotActivity.ActivityRoom:" + PromotActivity.ActivityRoom +
			      "PromotActivity.ChooseLevel:" + PromotActivity.ChooseLevel
			      ); 
 			switch(type)
			{
 						
				case PromotActivity.ActivityRoom:
						PlaneMaster.isInfinity = true;
						NGUIManager.self.HideMainMenuUI();
						NGUIManager.self.DisplayActivityRoomsUI();
				break;
				
				case PromotActivity.ChooseLevel:
						PlaneMaster.NewPlayerData();
   		 				PlaneMaster.isInfinity = false ;
   		 				NGUIManager.startInfinity = false;
						NGUIManager.self.HideMainMenuUI();
						NGUIManager.self.DisplayChooseLevels();
				break;
				case PromotActivity.TeamLeader:
						// The callback name passed here is onShowTearmCallback above, which shows
						// the failure dialog when status is -1.
						CommunityInsUnity.Instance.showWarRankPage(1,"onShowTearmCallback");
				break;
				case PromotActivity.ShopUI:
						NGUIManager.self.HideMainMenuUI();
						NGUIManager.self.DisplayShopUI();
				break;
				case PromotActivity.GetPrize:
 						CommunityInsUnity.Instance.showGetAwardPage();	
				break;
				
				default:
						
				break;
			}			
						
 		}
		
	}
	
	/**
	 * 添加物品
	*/
	public void AddItem(string json)
	{
		JsonData jd = JsonMapper.ToObject(json);
		int status = int.Parse(jd["status"].ToString());
		
		if( status !=1 )
		{
			return ;
		}
 		//----------------------------------------------------------//

		JsonData arrayItem = jd["data"];
 				
		// "data" is an array of {type, count} entries applied in order; an empty or missing array
		// grants nothing.
		if(arrayItem != null && arrayItem.Count >0)
		{
			for(int i=0;i<arrayItem.Count;i++) {
					
						JsonData item = arrayItem[i];
					
						ItemType type =  (ItemType)int .Parse(item["type"].ToString());
						
						int count = int.Parse( item["count"].ToString());
						switch(type)
						{
							case ItemType.Money :
								PlaneMaster.Money += count;
							break;
							case ItemType.DeathWarrant:
								PlaneMaster.SkillElectronicNum += count;
							break;
							case ItemType.Fission :
								PlaneMaster.SkillFissionNum += count;
							break;
							case ItemType.Health :
								PlaneMaster.SkillSelfHealingNum += count;
							break;
							case ItemType.Shield :
								PlaneMaster.SkillShieldNum += count;
							break;
							// Plane entries ignore count: they set that plane's slot in UNPlaneBuy
							// to 1 and call Save.setPlaneLuck, so a duplicate grant changes
							// nothing further.
							case ItemType.Plane_J22 :
								PlaneMaster.UNPlaneBuy[1] = 1 ;
								Save.setPlaneLuck();
							break;
							case ItemType.Plane_SU47 :
								PlaneMaster.UNPlaneBuy[2] = 1 ;
								Save.setPlaneLuck();
							break;
							case ItemType.Plane_J20 :
								PlaneMaster.UNPlaneBuy[3] = 1 ;
								Save.setPlaneLuck();
							break;
							default:
								
							break;
						 }
					
					}
 			}
 	}
	
	
	
}
