/*
 * Scrolls the laser beam texture and chooses its look from PlaneMaster.BulletLevel. For levels 2
 * to 5, a change of level swaps in texts entry 0 to 3 and rescales emitPlane once, tracked through
 * textIndex. The x offset is then set to 1 minus t, where t runs from 0 to 1 and resets each
 * second. Any other bullet level leaves the material as it is. At level 5, texts needs at least
 * four entries.
 */
using UnityEngine;

public class LaserTexture : MonoBehaviour {
    int index;
    float t;
    Material mat;
    public Texture[] texts;
    private int textIndex = 0;

    public GameObject emitPlane;

    void Start(){
        mat = renderer.material;
        // Start already sets textIndex to 0, so reaching level 2 first does not rescale emitPlane;
        // it keeps its scene scale until the level changes.
        mat.mainTexture = texts[0];
        textIndex = 0;
	    index = 0;
    }
    /// <summary>
    /// Reset is the Unity editor callback, so it runs when the component is added or reset in the
    /// editor, not during play.
    /// </summary>
    void Reset()
    {
        index = 0;
    }

    // Update is called once per frame
    void Update () {
        if (Master.gameState != GameState.Running)
            return;
        
        switch (PlaneMaster.BulletLevel)
        {
            case 2:
                // The texture and scale are changed only on a level change, not every frame.
                if (textIndex != 0)
                {
                    textIndex = 0;
                    mat.mainTexture = texts[textIndex];
                    emitPlane.transform.localScale = Vector3.one * 1.15f;
                }
                t += Time.deltaTime;
                if (t > 1f)
                {
                    // At this level, index cycles 0, 1, 2; the offset is computed from t alone.
                    index++;
                    if (index > 2)
                    {
                        index = 0;
                    }
                    t = 0;
                }
                // The offset moves from 1 toward 0 over each second and then jumps back; t = 0.25
                // gives 0.75.
                mat.mainTextureOffset = new Vector2(1-t, 0);
                break;
            case 3:
                if (textIndex != 1)
                {
                    textIndex = 1;
                    mat.mainTexture = texts[textIndex];
                    emitPlane.transform.localScale = Vector3.one * 1.45f;
                }
                t += Time.deltaTime;
                if (t > 1f)
                {
                    index++;
                    t = 0;
                }
                mat.mainTextureOffset = new Vector2(1 - t, 0);
                break;
            case 4:
                if (textIndex != 2)
                {
                    textIndex = 2;
                    mat.mainTexture = texts[textIndex];
                    emitPlane.transform.localScale = Vector3.one * 1.8f;
                }
                t += Time.deltaTime;
                if (t > 1f)
                {
                    index++;
                    t = 0;
                }
                mat.mainTextureOffset = new Vector2(1 - t, 0);
                break;
            case 5:
                if (textIndex != 3)
                {
                    textIndex = 3;
                    mat.mainTexture = texts[textIndex];
                    emitPlane.transform.localScale = Vector3.one * 2.2f;
                }
                t += Time.deltaTime;
                if (t > 1f)
                {
                    index++;
                    t = 0;
                }
                mat.mainTextureOffset = new Vector2(1 - t, 0);
                break;
        }
	}
}
