/*
 * Fills text meshes with strings picked at random from content1. ChangeText rewrites the preset
 * tmFont entries. CreateFont spawns 200 pairs of prefab copies under panel, and each pair shows
 * the same string at one random spot.
 */
using UnityEngine;

public class FontManager : MonoBehaviour
{
	
	/*
     *  预设文本3D物体    
     */
    public TextMesh[] tmFont;

    /*
     *     文本内容
     */
    public string[] content1;
    public GameObject panel;
    public GameObject prefabTextMesh;
	public Material mat;
	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    void ChangeText()
    {
        for (int i = 0; i < tmFont.Length; i++)
        {
            //  随机选择内容
            int n = Random.Range(0, content1.Length);
            // Random.Range with int arguments excludes the upper bound, so n runs from 0 to
            // Length-1; an empty content1 makes this index throw.
            tmFont[i].text = content1[n];
        }
    }

    void CreateFont()
    {

        for (int i = 0; i < 200; i++)
        {
            TextMesh back = CreateATextMesh();
            int n = Random.Range(0, content1.Length);
            back.text = content1[n];
            back.transform.parent = panel.transform;

            // X and y are random within -200..200 in panel space, while z is fixed.
            back.transform.localPosition = new Vector3(Random.Range(-200f,200f), Random.Range(-200f, 200f), -10);
            back.transform.localScale = new Vector3(10f, 10f, 0);
            back.fontSize = 20;
			// Changing sharedMaterial recolors every renderer that uses that material, not only
			// this copy.
			back.renderer.sharedMaterial.color = Color.red;

			TextMesh font = CreateATextMesh();
            font.text = back.text;
			font.renderer.material = mat;
			// The front copy gets its own instance of mat but borrows the back copy's font texture
			// so both draw the same glyphs.
			font.renderer.material.mainTexture = back.renderer.sharedMaterial.mainTexture;
			font.fontSize = 21;
			font.transform.parent = panel.transform;
			font.transform.localPosition = back.transform.localPosition + new Vector3(0,0,2);
			font.transform.localScale = new Vector3(10f,10f,0);
		}
    }

    TextMesh CreateATextMesh()
    {
        GameObject textObject = Instantiate(prefabTextMesh) as GameObject;
        return textObject.GetComponent<TextMesh>();
    }
}
