/*
 * Shows stored scores in labels each time the panel is enabled, and returns to the main menu on
 * back.
 */
using UnityEngine;

public class LeaderBoardUI : MonoBehaviour {

    public UILabel[] scoreLabels;

	// Use this for initialization
	void Start () {
	 

	}

    /// <summary>
    /// 因为服务端暂时没有  用document代替
    /// </summary>
    private void OnEnable()
    {
        // Both scoreLabels and Save.integral need at least nine entries.
        for (int i = 0; i < 9; i++)
        {
            scoreLabels[i].text = Save.integral[i].ToString();
        }
    }

    void BackButtonClick()
    {
        NGUIManager.self.HidePanel(gameObject);
        NGUIManager.self.DisplayMainMenuUI();
        UIManager.UIStated = UIState.MainMenu;
    }
}
