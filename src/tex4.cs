using UnityEngine;

public class tex4 : MonoBehaviour
{
	
	Material mat;
	
	int index; 
	
	float t;
	
	// Use this for initialization  
	void Start ()
	{        
		mat = renderer.material;            
		// Quarter-size tiles of a 2x2 sheet.
		mat.mainTextureScale = new Vector2 (1f / 2, 1f / 2);    

	}     
	
	// Update is called once per frame
	void Update ()
	{
		switch (Master.gameState) {
			case GameState.Running:
			t += Time.deltaTime;
			if (t > 0.1f) {
				index++;
				// Index runs 0 to 3, one for each tile of the 2x2 grid.
				if (index > 3)
					index = 0;
				t = 0;
			}
			mat.mainTextureOffset = new Vector2 (index % 2 * 1f / 2, 1f / 2 - index / 2 * 1f / 2);
			break;
			
		default:
			break;
		}
	}
}
