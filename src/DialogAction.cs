using UnityEngine;

public class DialogAction : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
	
    /// <summary>
    /// Both buttons only close this dialog. No choice is acted on here.
    /// </summary>
    void OnCancel()
    {
        NGUIManager.self.HidePanel(gameObject);
    }

	void OnSure() {
        NGUIManager.self.HidePanel(gameObject);
	}
}
