using UnityEngine;

/// <summary>
/// The quality setting panel: its buttons choose low (1) or high (2) quality; above 1, hit effects
/// and banking are shown. NGUIManager shows and hides the panel.
/// </summary>
public class QualitySetting : MonoBehaviour {
	public static int GameQuality = 2;
	
	void OnLow() {
		GameQuality = 1;
	}
	
	void OnHigh() {
		GameQuality = 2;
	}
}
