/*
 * Exit dialog: confirming notifies the payment SDK and quits, cancelling hides the panel, and the
 * activity button records action 105 and opens the activity page.
 */
using UnityEngine;

public class ExitGameUI : MonoBehaviour {
	public GameObject activityImg;
    // Use this for initialization
    void Start()
    {
        activityImg.GetComponent<TextureManager>().setTexture(activityImg, "");
    }

    // Update is called once per frame
    void Update()
    {

    }
	
	void OnActivity(){ 
		CommunityInsUnity.Instance.recordPlayerAction(105);
        CommunityInsUnity.Instance.showActivityPage();
	}

    public void OnSure()
    {
        PaymentSDK.getInstance.exitGame();
        Application.Quit();
    }

    public void OnCancel()
    {
        NGUIManager.self.HidePanel(gameObject);
    }
}
