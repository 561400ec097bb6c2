using UnityEngine;

/// <summary>
/// CreateRoom fills this from one server entry. Open 1 means joinable, and type 1 means endless
/// mode.
/// </summary>
public class ActivityRoomInfo : MonoBehaviour 
{
	public int id;			///活动ID
	public int money;		///消耗金币
	public int type;		///类型
	public string image;	///图片Url
	public string content;	///说明
	public int score;		///分数
	public int open;		///是否开放
	public int level;       ///限制等级
	public Texture2D defaultTex;
}
