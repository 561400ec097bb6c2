using UnityEngine;

/// <summary>
/// The planes on the plane selection screen; _locks[i] is the lock shown on plane i+1.
/// </summary>
public class PlaneGridPanel : MonoBehaviour {
	public UISprite[] _locks;
}
