/*
 * Shows one frame of a sprite-sheet texture chosen by index and turns the object to face the main
 * camera every frame.
 */
using UnityEngine;

public class LightPlan : MonoBehaviour {

	public int index; 
	public int uvAnimationTileX = 4;
	public int uvAnimationTileY = 1;
	public Transform _thisTransform;

	private void Start()
	{
		Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		int u = index % uvAnimationTileX;
		int v = index / uvAnimationTileX;
		
		// Rows count from the top. With 4x2 tiles, index 5 gives u 1 and v 1, so the offset is
		// (0.25, 0).
		Vector2 offset = new Vector2(u * size.x, 1.0f - size.y - v * size.y);
		
		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);
	}


	private void Update () {
		_thisTransform.LookAt(Camera.main.transform.position);
	}
}
