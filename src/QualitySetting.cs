using UnityEngine;

/// <summary>
/// The quality setting panel; above 1, hit effects and banking are shown.
/// </summary>
public class QualitySetting : MonoBehaviour {
	public static int GameQuality = 2;
}
