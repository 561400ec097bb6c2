/*
 * Draws a full-screen offer view with IMGUI while UIManager.UIStated is UIState.ad.
 * SetWallStateOpen saves the current UI state, resets the result fields and switches to the ad
 * state, and the close button switches back to the saved state.
 */
using UnityEngine;
public class DianJin : MonoBehaviour {

    public GUIStyle _scoreFont;

    public static int balance;
    
    public Texture adView1;

    public Texture getSucceed;
    public Texture getFailed;

    public GUIStyle closeStyle, installAppStyle;
    /// <summary>
    /// UI state to return to on close; SetWallStateOpen replaces it each time the view opens.
    /// </summary>
    public static UIState wallOpen = UIState.GameStore;
    public static bool display;
    void Start()
    {
     
    }

    void OnGUI()
    {
     
     
        if (UIManager.UIStated == UIState.ad)
        {
           
                DisplayView1();
        }
     

    }

 

    void DisplayView1()
    {
     

        GUI.DrawTexture(new Rect(0f,0f, Screen.width, Screen.height),adView1);
      
        // Rects are fractions of the screen: at 1280x720 this close button sits at about (1057,
        // 115) and measures about 122x40 pixels.
        if (GUI.Button(new Rect(Screen.width * 0.826f, Screen.height * 0.16f, Screen.width * 0.095f, Screen.height * 0.056f), "", closeStyle))
        {
            UIManager.UIStated = wallOpen;
            balance = -1;
        }

        if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.43f, Screen.width * 0.5f, Screen.height * 0.1f), "", installAppStyle))
        {
           
            balance = -1;
            display = false;
        } 
        // While display is set, a positive balance shows the success texture and "just got N
        // points"; zero or -1 shows the failure texture and a prompt to check the network.
        if (display)
        {
            if (balance > 0)
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.55f, Screen.width * 0.4f, Screen.height * 0.08f), getSucceed);
                GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.67f, Screen.width * 0.7f, Screen.height * 0.05f), " 刚刚获取了 " + balance + " 分 ", _scoreFont);
            
            }
            else
            {

                GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.55f, Screen.width * 0.4f, Screen.height * 0.08f), getFailed);
                GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.67f, Screen.width * 0.7f, Screen.height * 0.05f), " 请检查网络原因 ", _scoreFont);
            

            
            }
        
        }

    }

    public static void SetWallStateOpen()
    { 
      
        wallOpen = UIManager.UIStated;
        display = false;
        balance = 0;
        UIManager.UIStated = UIState.ad;
        
    }

    // Update is called once per frame
    void Update()
    {
      
    }
}
