/*
 * Animates a hit effect while the game runs by stepping the texture's x offset every 0.05 s
 * through frames 0 to 6.
 */
using UnityEngine;

public class LaserHitTexture : MonoBehaviour {
    Material mat;
    int index;
    float t;
    void Start()
    {
        mat = renderer.material;
    }
	// Update is called once per frame
	void Update () {
        if (Master.gameState != GameState.Running)
            return;
        t += Time.deltaTime;
        if (t > 0.05f)
        {
            index++;
            if (index > 6)
            {
                index = 0;
            }
            t = 0;
        }
        // The offset is index divided by 6; for example, frame 3 gives 0.5.
        mat.mainTextureOffset = new Vector2(index / 6.0f,0);
	}
}
