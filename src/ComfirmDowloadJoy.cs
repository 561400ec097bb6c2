/*
 * Prompt that hides itself and, on confirmation only, starts the CommunityInsUnity gamebox
 * download.
 */
using UnityEngine;

public class ComfirmDowloadJoy : MonoBehaviour {
	
	private void OnSure() {
		NGUIManager.self.HidePanel(gameObject);
		//开始下载
		CommunityInsUnity.Instance.downloadGamebox();
	}
	
	private void OnCancel() {
		NGUIManager.self.HidePanel(gameObject);
	}
}
