/*
 * Briefly tints the first material of each listed body transform red (Flash) or yellow (MissFlash)
 * for 0.1 seconds, then sets it to white. Both effects share the _isFlash flag, so a call made
 * while either coroutine is running is ignored rather than queued.
 */
using UnityEngine;
using System.Collections;

public class MaterialFlash : MonoBehaviour {
	
	public Transform[] body;
	
	Renderer[] myRenderer;
	
	private bool _isFlash;
	
	// Use this for initialization
	void Start () {
		// Renderers are cached once in Start, so calling Flash before Start runs would find
		// myRenderer unset.
		myRenderer = new Renderer[body.Length];
		for(int i=0 ; i<body.Length ; i++)
		{
			myRenderer[i] = body[i].renderer;
		}
		_isFlash = false;
	}
	
	public void Flash()
	{
		if(!_isFlash)
		{
			_isFlash = true;
			StartCoroutine("FlashChange");
		}
	}
	IEnumerator FlashChange()
	{
		for (int i = 0; i < myRenderer.Length; i++) {
            myRenderer[i].materials[0].SetColor("_Color", Color.red);
        }
		// WaitForSeconds runs on scaled time, so if timeScale is 0 (paused) the tint stays until
		// time resumes.
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < myRenderer.Length; i++) {
            myRenderer[i].materials[0].SetColor("_Color", Color.white);
        }
		_isFlash = false;
		
	}
	public void MissFlash()
	{
		if(!_isFlash)
		{
			_isFlash = true;
			StartCoroutine("MissFlashYellow");
		}
	}
	
	IEnumerator MissFlashYellow()
	{
		for (int i = 0; i < myRenderer.Length; i++) {
            myRenderer[i].materials[0].SetColor("_Color", Color.yellow);
        }
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < myRenderer.Length; i++) {
            myRenderer[i].materials[0].SetColor("_Color", Color.white);
        }
		_isFlash = false;
	}
}
