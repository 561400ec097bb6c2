/*
 * Runs a shake-to-win lottery screen. On enable it shows a waiting tip, asks LotteryManager to
 * load the activity, and mutes game sound; on disable it restores the sound. InitLotteryDown and
 * SetGameobjectTextureFromWeb call each other to download the award icons one at a time, then
 * prompt the player to shake. Once LotteryManager.isInit is set, Update compares each
 * accelerometer reading with the previous frame's and calls startShake on a large jump. The
 * shaking flag blocks further shakes until GetLotteryResult has played the sound, fetched and
 * parsed the result, shown the award and put the closed box back.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class Shakeshake : MonoBehaviour
{
    /// <summary>
    /// new_acc is this frame's reading and old_acc the previous one; Update stores their difference
    /// in d_acc and checks each axis of it.
    /// </summary>
    Vector3 new_acc;
    Vector3 d_acc;
    Vector3 old_acc;//加速度相关
	
	int shakeTime=3;
	/// <summary>
	/// True from startShake until GetLotteryResult reaches the end of either branch; while true,
	/// both Update and startShake ignore shakes.
	/// </summary>
	bool shaking;
	/// <summary>
	/// Icons in award-list order, allocated once on the first InitLotteryDown call; a failed
	/// download leaves its slot null.
	/// </summary>
	Texture2D[] awardIcons;
	public GameObject awardList;
	public Texture2D awardbox;
	public GameObject awardPlane;
	
    bool gameVolume;//记录游戏时音乐开关
	
	public Animation shakeAnim;
	public AudioClip awardSucc;
	public AudioClip shakingSound;
	public UILabel awardNum;
	public UILabel tips;
	public GameObject tipsBack;
	
	int i=0;
	/// <summary>
	/// Index of the next icon to download; it is advanced after every attempt, failed or not.
	/// </summary>
	int iconIndex=0;
	
    AwardAttribute lotteryResultAttri;//奖励物品
	
	void Start()
	{
	}

    IEnumerator InitLottery()
    {
        WWW request = new WWW(NetworkManager.InitLotteryUrl);
        yield return request;
    }

    void OnGUI()
    {
		
    }

    void OnEnable()
    {
        ShowTips("正在获取活动信息,请稍等...");
        LotteryManager.self.InitLotteryInfo();
		// Resetting the lock and the box texture here means a screen reopened during an earlier
		// draw starts from the closed box.
		shaking=false;
		shakeTime=3;
		awardPlane.gameObject.renderer.material.mainTexture=awardbox;
        // The saved value is written back in OnDisable, so these two steps must stay paired.
        gameVolume = UIManager.volumeSwitch;//记录游戏音乐开关
        UIManager.volumeSwitch = false;//活动界面关闭音效
    }

    void OnDisable()
    {
        UIManager.volumeSwitch = gameVolume;
        // Clearing isInit stops Update's shake detection until the lottery data is loaded again.
        LotteryManager.isInit = false;
    }

    /// <summary>
    /// Each call handles one icon. With 3 awards, calls at iconIndex 0, 1 and 2 start downloads
    /// into item0..item2, and the fourth call shows the shake prompt.
    /// </summary>
    void InitLotteryDown()
    {
        print("LotteryManager.LotteryAwardListNum:" + LotteryManager.LotteryAwardListNum);

        if (awardIcons == null)
        {
            awardIcons = new Texture2D[LotteryManager.LotteryAwardListNum];
        }
        if (iconIndex < LotteryManager.LotteryAwardListNum)//有奖品物品图片需要下载贴图
        {
            StartCoroutine(SetGameobjectTextureFromWeb(awardList.transform.FindChild("item" + iconIndex).gameObject, LotteryManager.lotteryAwards[iconIndex].iconUrl));            
        }
        else//所有物品图片下载完毕
        {
            ShowTips("摇一摇");
        }
    }

    void LotteryNetworkError()
    {
        ShowTips("获取信息失败,请检查网络连接后退出重试!");
    }
    
    /// <summary>
    /// Puts the image on item's material and stores it at the current iconIndex. On success or on
    /// error it advances iconIndex and calls InitLotteryDown again, so one bad URL does not stop
    /// the rest.
    /// </summary>
    IEnumerator SetGameobjectTextureFromWeb(GameObject item, string url)
    {
        WWW rerquest = new WWW(url);
        yield return rerquest;
        StopCoroutine("SetGameobjectTextureFromWeb");
        if (rerquest.error == null)
        {
            item.renderer.material.mainTexture = rerquest.texture;
            
            awardIcons[iconIndex] = rerquest.texture;
            iconIndex++;
            InitLotteryDown();
        }
        else
        {
            iconIndex++;
            InitLotteryDown();
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        if (LotteryManager.isInit){
            //记录这次的加速度;
            new_acc = Input.acceleration;
            //获得差(摇晃时更明显的差)
            d_acc = new_acc - old_acc;
            //把这次的加速度记录下来
            old_acc = new_acc;
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
            }
            if(!shaking){
                // A change above 2 on any one axis between two frames counts as a shake; e.g. x
                // going from -1.2 to 1.0 gives 2.2.
                if (Mathf.Abs(d_acc.x) > 2 || Mathf.Abs(d_acc.y) > 2 || Mathf.Abs(d_acc.z) > 2)
                {
					startShake();
                }
            }
        }
    }

    public void startShake(){//摇奖动画，声音及结果请求，锁定摇一摇
		if(!shaking){

			HideTips();
			iPhoneUtils.Vibrate();
			if(!audio.isPlaying){
				audio.clip=shakingSound;						
				audio.Play();
			}
			if(!awardPlane.animation.isPlaying){
				awardPlane.animation.Play("ShakeBox");
			}
			shaking=true;
			// Rewind and Sample put the box animation back on its first frame, even when ShakeBox
			// was already playing.
			awardPlane.animation.Rewind();
			awardPlane.animation.Sample();
			i=0;
			// Started by name so that StopCoroutine("GetLotteryResult") can refer to it.
			StartCoroutine("GetLotteryResult");
		}
    }
	
    IEnumerator GetLotteryResult()
    {
		// Waits for the length of the current clip, which is shakingSound unless another clip was
		// already playing in startShake.
		yield return new WaitForSeconds(audio.clip.length);
		audio.Stop();
		ShowTips("正在获取奖品信息...");
        WWW request = new WWW(NetworkManager.GetLotteryUrl);
        yield return request;
        print(request.text);
        if (request.error == null && SetLotteryAward(request.text))
        {
			yield return new WaitForSeconds(1);
			
			HideTips();
			audio.PlayOneShot(awardSucc);
            // Item ids count from 1 against the icon array: itemId 3 shows awardIcons[2].
            awardPlane.gameObject.renderer.material.mainTexture = awardIcons[lotteryResultAttri.itemId-1];
            awardNum.text = lotteryResultAttri.itemName + "x" + lotteryResultAttri.num;
			
			LotteryManager.self.AddAward(lotteryResultAttri);
			
            awardPlane.animation.Play("showAward");
            yield return new WaitForSeconds(2);

            awardPlane.gameObject.renderer.material.mainTexture = awardbox;
            awardNum.text = string.Empty;

            ShowTips("摇一摇");
			
			yield return new WaitForSeconds(1);
			
			// Random.Range with ints excludes the maximum, so this gives 1 to 4.
			shakeTime = Random.Range(1, 5);
			
			shaking=false;
			StopCoroutine("GetLotteryResult");
        }
        else
        {
            // A failed draw shows the error and lets the next shake ask again.
            if (request.error != null)
            {
                // SetLotteryAward has already shown its own message when it returns false, so only
                // transport errors are reported here.
                LotteryNetworkError();
            }
            shaking=false;
        }
    }
	
    /// <summary>
    /// Needs status 1 and a non-empty data.reward_data holding itemName, itemId, num, iconUrl and
    /// itemDesc. On success the award goes to lotteryResultAttri; any other status shows the
    /// network error and returns false. int.Parse throws if a numeric field is not a number.
    /// </summary>
    bool SetLotteryAward(string jsonStr)
    {
        JsonData json = JsonMapper.ToObject(jsonStr);
        int status = int.Parse(json["status"].ToString());
        if (status == 1)
        {
            JsonData jd = json["data"]["reward_data"];
            if (jd != null && jd.Count > 0)
            {
                lotteryResultAttri = new AwardAttribute(jd["itemName"].ToString(), int.Parse(jd["itemId"].ToString()), int.Parse(jd["num"].ToString()), jd["iconUrl"].ToString(), jd["itemDesc"].ToString());
                return true;
            }
            else
            {
                LotteryNetworkError();
                return false;
            }
        }
        else
        {
            LotteryNetworkError();
            return false;
        }
    }

	/// <summary>
	/// The label and its backing object are always shown and hidden together.
	/// </summary>
	void ShowTips(string text){
        tips.enabled = true;
        tipsBack.SetActiveRecursively(true);
		tips.text=text;
	}

	void HideTips(){
        tips.enabled = false;
        tipsBack.SetActiveRecursively(false);
	}
}
