/*
 * A one-button message dialog: SetUp puts the text on the label, and OnClose hides the panel
 * through NGUIManager.
 */
using UnityEngine;

public class SingleDialog : MonoBehaviour {
    public UILabel label;

	// Use this for initialization
	void Start () {
	
	}
	void Update () {
	    
	}

    public void SetUp(string info) {
        print(info.Length);
        label.text = info;
    }

    void OnClose() {
        NGUIManager.self.HidePanel(gameObject);
    }
}
