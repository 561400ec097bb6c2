/*
 * Shows a timed connecting indicator. StartConnet resets the timer and turns on the spinner
 * animation. While connecting, Update adds each frame's time; once more than connetMaxTime (5 s)
 * has passed, it shows a fixed failure text, stops the animation and starts Close. HideDelay ends
 * the wait early with the caller's message. Close waits 1.5 s and hides the panel through
 * NGUIManager.self.
 */
using UnityEngine;
using System.Collections;

public class NetConneting : MonoBehaviour
{
    private float connetTime;
    private float connetMaxTime = 5.0f;
    private bool isConneting;
    public  UISpriteAnimation conneting;
    public UILabel tips;

    void Start()
    {

    }
    void Update()
    {
        if(isConneting)
        {
            if(connetTime > connetMaxTime)
            {                                             
                // Clearing the flag first means Close starts only once per timeout.
                isConneting = false;
                tips.text = "网络连接失败!";
                conneting.enabled = false;
                
                StartCoroutine("Close");
            }
            else
            {
                connetTime += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Calling this again restarts the 5 s window from zero.
    /// </summary>
    public void StartConnet(string msg = "正在连接...")
    {
        connetTime = 0.0f;
        isConneting = true;       
        conneting.enabled = true;
        tips.text = msg;
    }
    public void HideDelay(string msg)
    {
        isConneting = false;
        tips.text = msg;
        conneting.enabled = false;        
        StartCoroutine("Close");
    }
    IEnumerator Close()
    {
        yield return new WaitForSeconds(1.5f);
        NGUIManager.self.HidePanel(gameObject);
    }
}
