using UnityEngine;

public class tex9 : MonoBehaviour {
	
	Material mat;
	
	int index;
	
	float t;
	
	// Use this for initialization
	void Start ()
	{        
		mat = renderer.material;            
		// Each tile is a third of the sheet, a 3x3 grid.
		mat.mainTextureScale = new Vector2 (0.333f, 0.333f);    
		
	}     
	
	// Update is called once per frame
	void Update ()
	{
		switch (Master.gameState) {
		case GameState.Running:
			t += Time.deltaTime;
			if (t > 0.05f) {
				index++;
				// Index runs 0 to 8 at 0.05 s per frame, one for each tile of the 3x3 grid.
				if (index > 8)
					index = 0;
				t = 0;
			}
			mat.mainTextureOffset = new Vector2 (index % 3 * 0.333f, 0.333f - index / 3 * 0.333f);
			break;
			
		default:
			break;
		}
	}
}
