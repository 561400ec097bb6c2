/*
 * Click handlers for one activity entry. JoinActivity opens the entry only if its open flag is 1
 * and records the action either way; ShowActivityDetail opens the entry's award page by id.
 */
using UnityEngine;

public class ActivityRoom : MonoBehaviour
{
	///开始
	void JoinActivity()
	{
		NGUIManager.PreUIState = UIState.ActivityRooms;
		print (GetComponent<ActivityRoomInfo>().name);
		ActivityRoomInfo activityInfo = GetComponent<ActivityRoomInfo>();
		if(activityInfo.open == 1)//开放的活动
		{
			ActivityRooms.CurRoomInfo = activityInfo;
			if(activityInfo.type == 1)//无尽模式
			{
				// Endless mode passes the SDK a JSON string and a callback name. For example,
				// Money 500 and levelLockIndex 3 give {"money":500,"level":2}.
				CommunityInsUnity.Instance.showItemDetailPage("{\"money\":"+PlaneMaster.Money+",\"level\":"+(UIManager.levelLockIndex-1)+"}",
				                                              "onShowInfinityCallback");
			}
			else
				NGUIManager.self.DisplayJoinActivityUI(activityInfo);
		}
		else{
			NGUIManager.self.DisplaySingleDialogUI("活动暂未开放!");
		}
		CommunityInsUnity.Instance.recordPlayerAction(activityInfo.id);
	}

	///查看奖励详情
	void ShowActivityDetail()
	{
		print("showAwardDetailPage  id :"+GetComponent<ActivityRoomInfo>().id);
		CommunityInsUnity.Instance.showAwardDetailPage(GetComponent<ActivityRoomInfo>().id);
	}
	
}
