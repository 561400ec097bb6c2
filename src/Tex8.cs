using UnityEngine;

public class Tex8 : MonoBehaviour {
	
	int index;
	float t;
	Material mat;
	public Texture[] texts;
	// Use this for initialization
	void Start () 
	{
		mat =  renderer.material;
		index = 0;
	}
	
	void Reset()
	{
		index = 0;
	}
	// Update is called once per frame
	void Update () {
		if (Master.gameState != GameState.Running)
		{
			return;
		}
		t += Time.deltaTime;
		// Advances one frame every 0.05 s, only while the game runs.
		if(t>.05f)
		{
			index ++;
			if(index > 7)
			{
				index = 0;
			}
			t = 0;
		}
		// Eight frames side by side, each 1/8 of the width: frame 3 starts at offset 0.375.
		mat.mainTextureOffset = new Vector2(0.125f*index, 0);
	}
}
