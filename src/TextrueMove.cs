using UnityEngine;

public class TextrueMove : MonoBehaviour {

	public float t = 0f;
	public float u = -0.002f;
	public float v = -0.005f;
	public float scale =1f;
	private Vector2 os = new Vector2(0,0);
	
	
	// Update is called once per frame
	void Update () {
		
		switch (Master.gameState) {
		case GameState.Running:	
			
			t+=Time.deltaTime;
			// Movement is scaled by the time since the last step times 60, so speed is per 60 fps
			// frame; e.g. u -0.002 gives -0.12 per second.
			if(t>0.01){
				os = new Vector2(os.x+u * scale*t*60,os.y+v*scale * t *60);
				renderer.material.SetTextureOffset ("_MainTex", os);
				t=0;
			}
			break;
		default:
			break;
		}
	}
}
