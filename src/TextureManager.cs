/*
 * Downloads textures by URL, keeps them in two static tables shared by all instances, and puts
 * them on a target object's material. textureUrlVector marks URLs already asked for, and
 * textureVector holds finished textures. setTexture uses a cached texture at once, polls when the
 * URL is still downloading, or starts a download; addTexture only starts one. curObj and
 * curTextureUrl hold a single pending target, so a later setTexture call replaces an earlier one.
 */
using UnityEngine;
using System.Collections;

public class TextureManager : MonoBehaviour
{
	public static Hashtable textureUrlVector;
	public static Hashtable textureVector;
	
	GameObject curObj;
	string curTextureUrl;
	
	int repeatTime;
	// Use this for initialization
	void Start ()
	{
	
	}

	public void setUp ()
	{
		textureVector = new Hashtable ();
		textureUrlVector = new Hashtable ();
	}

	public void setTexture (GameObject target, string textureUrl)
	{
		curObj = target;
		
		if (textureVector == null || textureUrlVector == null) {
			setUp ();
		}
		
		print ("textureUrl:" + textureUrl);
		if (textureVector.ContainsKey (textureUrl)) {
			curObj.renderer.material.mainTexture = (Texture2D)textureVector [textureUrl];
		} else if (textureUrlVector.Contains (textureUrl)) {  
			// The URL is already downloading, so this polls every 0.5 seconds instead of fetching
			// it twice. It gives up on the 31st check, 15.5 seconds in.
			InvokeRepeating ("setTextureAfterDowload", 0.5f, 0.5f);
			curTextureUrl = textureUrl;
		} else {
			textureUrlVector.Add (textureUrl, "texture");
			curObj = target;
			StartCoroutine ("DowloadTexture", textureUrl);
			curTextureUrl = textureUrl;
		}
	}
	
	//判断资源下载完后设置到对应Obj
	void setTextureAfterDowload ()
	{
		print ("setTextureAfterDowload");
		if (textureVector.ContainsKey (curTextureUrl)) {
			curObj.renderer.material.mainTexture = (Texture2D)textureVector [curTextureUrl];
			CancelInvoke ("setTextureAfterDowload");
			repeatTime = 0;
			return;
		}
		
		if (repeatTime < 30) {
			repeatTime++;
		} else {
			CancelInvoke ("setTextureAfterDowload");
			repeatTime = 0;
		}
	}
	
	//添加ref资料，不设置资源，准备好下一次调用
	public void addTexture (string textureUrl) {
	
	// setUp or setTexture must have created the tables first, since this method does not check for
	// null.
	if (!textureUrlVector.ContainsKey (textureUrl)){
			textureUrlVector.Add (textureUrl, "texture");
			StartCoroutine ("DowloadTexture",textureUrl);
		}
	}

	IEnumerator DowloadTexture (string textureUrl)
	{
		print ("setTextureAfterDowload");
		WWW request = new WWW (textureUrl);
		yield return request;
		if (request.error == null) {
			textureVector.Add (textureUrl, request.texture);
			// Only the object that asked for this URL gets it; a preload sets nothing.
			if (textureUrl == curTextureUrl) {
				curObj.renderer.material.mainTexture = request.texture;
			}
		} else {
			// Unmarked, so that a later request downloads it again.
			textureUrlVector.Remove (textureUrl);
			StopCoroutine ("setTextureAfterDowload");
		}
		StopCoroutine ("DowloadTexture");
	}
}
