/*
 * Plays a sprite-sheet animation, stepping through uvAnimationTileX by uvAnimationTileY tiles at
 * framesPerSecond and starting from index; at most one frame advances per Update.
 */
using UnityEngine;

public class TexMove : MonoBehaviour {

	public int uvAnimationTileX = 4;        
	public int uvAnimationTileY = 1;        
	public float framesPerSecond = 10.0f;

	public int index=0;

	public bool circulate=true;

	public bool isactive=false;

	public bool isDestroy=false;

	private int _currentIndex=0;
	
	float t=0.0f;

	void Start () 
	{
		_currentIndex = index;
	}

	void Update()
	{
		t += Time.deltaTime*framesPerSecond;

		if(t>=1)
		{
			t=0;

			_currentIndex++;

		}
	
		// Past the last tile, the flags are checked in this order: loop back to index, destroy the
		// object, deactivate it and rewind, or else hold the last tile.
		if (_currentIndex > uvAnimationTileY*uvAnimationTileX-1)
		{
			if(circulate)
			{
				_currentIndex=index;
			}
			else
			{
				if(isDestroy)
				{
					Destroy(gameObject);
				}
				else
				{
					if(isactive)
					{
						transform.gameObject.active=false;
						_currentIndex=index;
					}
					else
						_currentIndex=uvAnimationTileY*uvAnimationTileX-1;
					}

			}
		}
		
		Vector2 size = new Vector2(1.0f /uvAnimationTileX, 1.0f / uvAnimationTileY);
		float uIndex = _currentIndex % uvAnimationTileX;
		float vIndex = _currentIndex / uvAnimationTileX;
		
		// Tiles count left to right from the top row: with 4 by 1 tiles, frame 2 gives offset
		// (0.5, 0) and scale (0.25, 1).
		Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);
		
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
	}
}
