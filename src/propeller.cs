/*
 * Scrolls this renderer's main texture while the game is Running, stepping its Y offset down by
 * 1/v whenever more than speed seconds have passed, and wraps after v-1 steps.
 */
using UnityEngine;

public class propeller : MonoBehaviour {
    public float t = 0.0f;
    public float speed = 0.001f;
    public float v = 6.0f;
    public int count = 1;
    public Vector2 os = new Vector2(0,0);
	// Update is called once per frame
	void Update () {
        switch (Master.gameState)
        { 
            case GameState.Running:
                t += Time.deltaTime;
                if (t > speed)
                {
                    os = new Vector2(os.x, os.y - 1.0f / v);
                    renderer.material.SetTextureOffset("_MainTex", os);
                    t = 0.0f;
                    count++;
                    if (count >= (int)v)
                    {
                        // With v = 6, the offsets applied cycle from -1/6 to -5/6; the reset value
                        // 0 is overwritten by the next step before it is ever applied.
                        os.x = os.y = 0.0f;
                        count = 1;
                    }
                }
                break;
        }
	}
}
