/*
 * Keeps the player's nickname and avatar URL in static fields. GetPlayerAccountInfo fills them
 * from the account JSON that the community SDK returns.
 */
using UnityEngine;
using LitJson;

public class AccountManager : MonoBehaviour
{
	public AccountManager self;

    public static string myNameStr = string.Empty; //玩家昵称
    public static string myIconUrl = string.Empty; //头像URL

    void Start()
    {
        self = this;
    }

    void Update()
    {

    }

    //获取玩家信息
    public static void GetPlayerAccountInfo()
    {
        string accountInfo = CommunityInsUnity.Instance.getCurrentAccountJson();
        print("accountInfo:" + accountInfo);
        // Null or empty JSON sets a masked placeholder name and leaves the avatar URL as it was.
        if (accountInfo != null && accountInfo != string.Empty)
        {
            JsonData acountJson = JsonMapper.ToObject(accountInfo);
            // Both fields change only when a non-null nickname is present; the avatar is read in
            // the same branch, so without a nickname the old values stay.
            if (acountJson.ContainsKey("nickname") && acountJson["nickname"] != null)
            {
                myNameStr = acountJson["nickname"].ToString(); //玩家昵称
                print("myNameStr:" + myNameStr);
                string newURL = acountJson["avatar"].ToString();
                if (newURL != myIconUrl)
                {
                    myIconUrl = acountJson["avatar"].ToString();
                }
                print("myIconUrl:" + myIconUrl);
            }
        }
        else
        {
            print("accountInfo is null");
            myNameStr = "******";
        }
    }         
}
