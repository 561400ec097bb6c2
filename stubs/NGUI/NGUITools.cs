// Stand-in for the NGUI 2.x UI library: the two NGUITools helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	// No sound is played here; NGUI returns null too when it plays nothing.
	public static AudioSource PlaySound(AudioClip clip) { return null; }
	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActiveRecursively(state); }
}
