/*
 * Wraps a Java payment class, through Unity's Android bridge, in a singleton that is created
 * lazily. initPaymentSDK must run first: it creates the class handle and calls onCreate with the
 * current Unity activity. Every other method calls through mJavaClass, which stays null until
 * then. doCharge only starts a payment; the outcome is read later with getResult for the same
 * charge index. Methods that need the activity fetch UnityPlayer.currentActivity on each call and
 * dispose of the handles in using blocks.
 */
using UnityEngine;

public class PaymentSDK
{
    private AndroidJavaClass mJavaClass = null;
    private bool isCreated = false;

    
    private PaymentSDK()
    {

    }
    /// <summary>
    /// Created on the first read of getInstance; the private constructor prevents other instances.
    /// </summary>
    private static PaymentSDK mInstance = null;
    
    public static PaymentSDK getInstance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PaymentSDK();
            }
            return mInstance;
        }
    }
    /// <summary>
    /// 数：调用this.initPaymentSDK();方法，完成初始化对象并生成SDK、初始化支付点信息、初始化支付渠道。
    /// 游戏仅需要调用this.initPaymentSDK()方法，并且该方法仅需要在游戏生命周期的onCreate()方法中调用一次即可。
    /// </summary>
    
    public void initPaymentSDK()
    {
        // A repeat call only logs, so onCreate reaches the Java side at most once.
        if (isCreated)
        {
            Debug.Log("already created");
        }
        else
        {
            isCreated = true;
            mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");

            // The using blocks release the bridge references to the player class and the activity
            // after the call.
            using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClass.CallStatic("onCreate", jo);
                }
            }

        }



    }
    /// <summary>
	/// 数：开始对指定的支付点执行一次支付流程。如果该支付点可用，则可以用适当的方式对玩家支付过程中产生的信息进行检查
	/// 并且确定合理的时机来发放道具。当该支付点对玩家不可用则支付流程中止。该方法为异步方法、SDK会将结果记录在内存中，
	/// 无论成功或者失败，结果均需要通过调用this.getResult(int index)方法来获取。在支付完成后可以在程序中需要的地方
	/// 调用this.getResult(int index)方法来获取结果，以决定是否继续之前的游戏操作，并确定游戏的进入位置。
	/// </summary>
	/// <param name="chargeIndex">chargeIndex支付点的序号</param>

    public void doCharge(int chargeIndex)
    {
        mJavaClass.CallStatic("doCharge", chargeIndex);
    }
    /// <summary>
	/// 数：获取doCharge()方法执行的支付结果。如果doCharge()还未完成支付操作，则该方法的执行结果为无结果。
	/// 在恰当的时机调用该方法，以获取支付的信息，确定后续游戏的流程。
	/// </summary>
    /// <param name="chargeIndex">chargeIndex支付点的序号</param>
    /// <returns>ChargeResult.SUCCESS OR ChargeResult.FAILED OR ChargeResult.NORESULT</returns>
	
    public int getResult(int chargeIndex)
    {
        // The code comes straight from Java. PaymentUnityDemo treats 1 as success, 2 as failure
        // and -1 as no result yet.
        int result = mJavaClass.CallStatic<int>("getResult", chargeIndex);
        return result;
        
    }
    /// <summary>
	/// 数：定制退出提示界面，不可取消设置如：是否确定退出，是（强制退出）
	/// 该方法需要关闭游戏内部的计时器和其他线程并退出游戏。
	/// </summary>
	public void exitGame()
    {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("exitGame", jo);
            }
        }
        
    }
    /// <summary>
    /// 数：判断是否开启了更多游戏
	/// </summary>
	/// <returns> boolean true 是开启;false 否 不开启</returns>
    public bool haveMoreGame()
    {
        return mJavaClass.CallStatic<bool>("haveMoreGame");
    }
    /// <summary>
	/// 数：启动更多游戏页面，用于导流
	/// </summary>
    public void startMoreGame()
    {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("startMoreGame", jo);
            }
        }
    }
    /// <summary>
	/// 数：获取当前平台是否开启背景音乐
	/// </summary>
	/// <returns> boolean true开启;false不开启</returns>
    public bool isMusic()
    {
        return mJavaClass.CallStatic<bool>("isMusicon");
    }
    /// <summary>
	/// 数：获取平台生成的deviceKey
	/// </summary>
    /// <returns>deviceKey 如果返回null，则需要游戏再调用一次初始化</returns>
    public string getuuid()
    {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
               // Returning from inside the using blocks still disposes both handles.
               return mJavaClass.CallStatic<string>("getuuid", jo);
            }
        }

    }
    /// <summary>
	/// 数：获取pubkey
	/// </summary>
    /// <returns>pubkey 如果返回null，则需要游戏再调用一次初始化</returns>
    public string getpubkey()
    {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
               return mJavaClass.CallStatic<string>("getpubkey", jo);
            }
        }
    }
    /// <summary>
	/// 数：获取游戏ID
	/// </summary>
    /// <returns>gameId 如果返回null，则需要游戏再调用一次初始化</returns>
    public string getgameid()
    {
        // Unlike getuuid and getpubkey, this call passes no activity.
        return mJavaClass.CallStatic<string>("getgameid");
    }

}
