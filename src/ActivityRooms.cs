/*
 * Builds the scrolling list of activity entries from server JSON. Enabling the panel waits one
 * frame and then asks the community SDK for data, naming GetPlaneDataCallback. SetActivityRooms
 * parses the reply, destroys the old entries and clones the ActivityRoom template once per item.
 * It fills the parallel Rooms and RoomsInfo arrays by the same index. Escape or HideActivityRooms
 * returns to the main menu.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class ActivityRooms : MonoBehaviour
{
	public GameObject ActivityRoom;
	public Transform roomsParent;
	public Transform roomsTemp;
	public GameObject[] Rooms;
	public Texture2D[] defaultTexs;
	public ActivityRoomInfo[] RoomsInfo;
	public UIDraggableCamera camera;
	public static ActivityRoomInfo CurRoomInfo;             //当前打开的房间详情
	public static ActivityRooms self;
	public UILabel errorTip;
	
	private int curRoomsNum;
	private string[] backgroundName = new string[]{"97","61","62","63","7"};
	
	public static bool firstLogin = true;
	void Start()
	{
		self = this;
		curRoomsNum = Rooms.Length;
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(UIManager.UIStated == UIState.ActivityRooms)
				HideActivityRooms();
		}
	}
	
	///活动显示初始化
	void OnEnable()
	{
		StartCoroutine("GetActivityRooms");
	}
	
	///开启活动 
	IEnumerator GetActivityRooms()
	{
		// Yielding a plain value waits one frame before the request is sent.
		yield return 1;
		CommunityInsUnity.Instance.getPlanData("GetPlaneDataCallback");
	}
	
	public void SetActivityRooms(string info)
	{
		print ("activityInfo:"+info);
		JsonData json = JsonMapper.ToObject(info);
		// Status 1 means success. Any other status keeps the current entries and tip text, but the
		// network indicator is hidden in both cases.
		if(int.Parse(json["status"].ToString()) == 1)
		{
			JsonData rooms = json["data"];
			print ("rooms.Count:"+rooms.Count);
			// An empty data list also keeps the old entries instead of clearing them.
			if(rooms.Count > 0)
			{
				DestroyRooms();
				Rooms = new GameObject[rooms.Count];
				RoomsInfo = null;
				RoomsInfo = new ActivityRoomInfo[rooms.Count];
				for(int i=0;i<rooms.Count;i++)
				{
					CreateRoom(rooms[i],i);
				}
			}
			errorTip.text = string.Empty;
		}
		NGUIManager.self.HideNetConneting();
	}

	//隐藏活动显示？
	void UpdateRooms(int count)
	{
		// Shows the first count entries under roomsParent and parks the rest, inactive, under
		// roomsTemp. For example, 5 entries and count 3 hide indices 3 and 4. When count is at
		// least the length, nothing changes.
		if(Rooms.Length > count)
		{
			for(int i=0;i<count;i++)
			{
				Rooms[i].active = true;
				Rooms[i].transform.parent = roomsParent;
			}
			for(int i=count;i<Rooms.Length;i++)
			{
				Rooms[i].active = false;
				Rooms[i].transform.parent = roomsTemp;
			}
		}
	}
	
	//删除所有活动
	void DestroyRooms()
	{
		if(Rooms!=null)
		{
			if(Rooms.Length > 0)
			{
				foreach(GameObject rm in Rooms)
				{
					Destroy(rm);
				}
			}
			// Set to null, so a new array must be allocated before CreateRoom writes into it.
			Rooms=null;
		}
	}
	
	///根据模型创建一个活动
	void CreateRoom(JsonData roomInfo,int index)
	{
		GameObject room = (GameObject)Instantiate(this.ActivityRoom);
		ActivityRoomInfo curInfo = room.GetComponent<ActivityRoomInfo>();
		if(curInfo == null){
			curInfo = room.AddComponent<ActivityRoomInfo>();
		}
		curInfo.id = int.Parse(roomInfo["id"].ToString());
		curInfo.money = int.Parse(roomInfo["money"].ToString());
		curInfo.type = int.Parse(roomInfo["type"].ToString());
		curInfo.open = int.Parse(roomInfo["open"].ToString());
		curInfo.level = int.Parse(roomInfo["level"].ToString());
		curInfo.image = roomInfo["image"].ToString();
		curInfo.content = roomInfo["content"].ToString();
		curInfo.score = int.Parse(roomInfo["score"].ToString());
		RoomsInfo[index] = curInfo;
		
		room.transform.FindChild("Content").GetComponent<UILabel>().text = curInfo.content;
		// The index is clamped to the last name, so entries from index 4 onward share one
		// background.
		room.transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = backgroundName[Mathf.Min(backgroundName.Length-1,index)];
		
		// A per-slot default texture is applied before TextureManager is given the image URL.
		if(defaultTexs != null && index < defaultTexs.Length && defaultTexs[index] != null)
		{
			print ("setDefaultTexture:"+curInfo.defaultTex);
			room.transform.FindChild("Icon").gameObject.renderer.material.mainTexture = defaultTexs[index];
		}
		
		TextureManager textureManager = room.GetComponent<TextureManager>();
		if(textureManager == null){
			textureManager = room.AddComponent<TextureManager>();
		}		
		textureManager.setTexture(room.transform.FindChild("Icon").gameObject,curInfo.image);
		room.transform.parent = roomsParent;
		room.transform.localScale = Vector3.one;
		// Entries stack downward 130 units apart: index 0 sits at y 80, index 1 at -50 and index 2
		// at -180.
		room.transform.localPosition = new Vector3(0,80-index*130,0);
		
		room.GetComponent<UIDragCamera>().draggableCamera = camera;
		// Clicks send JoinActivity to the clone itself, so a component on the clone must handle
		// that message.
		room.GetComponent<UIButtonMessage>().target = room;
		room.GetComponent<UIButtonMessage>().functionName = "JoinActivity";
		Rooms[index] = room;	
	}

	///回到主菜单
	void HideActivityRooms()
	{
		NGUIManager.self.HideNetConneting();
		UIManager.UIStated = UIState.MainMenu;
		NGUIManager.self.HidePanel(gameObject);
		NGUIManager.self.DisplayMainMenuUI();
	}
	
	void OnInfinityInfo()
	{
		NGUIManager.self.HidePanel(gameObject);
		NGUIManager.self.DisplayInfinityLevelUI();
	}
	
	//领取奖励
	void GetPrize()
	{
		CommunityInsUnity.Instance.showGetAwardPage();
	}
}
