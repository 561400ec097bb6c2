/*
 * Two coroutines fetch an image with WWW and set it as a renderer's main texture only when there
 * is no error. One loads from a given URL onto a target, the other from a local icon file onto
 * this object.
 */
using UnityEngine;
using System.Collections;

public class AwardIconManager : MonoBehaviour
{
	string Url= "http://games.studio.example/community/nickname.php?text=示例"; 
	void Start ()
	{
	}
	
	IEnumerator _LoadTexture(string url,GameObject target)
	{
		WWW rerquest = new WWW(url);
		yield return rerquest;
		if(rerquest.isDone && string.IsNullOrEmpty(rerquest.error))
		{
			target.renderer.material.mainTexture = rerquest.texture;
		}
	}

	void Update () {
	}
	IEnumerator DownloadIcon() {
		WWW www = new WWW("file://"+Application.dataPath+"/../AssetBundles/icon.png");
		yield return www;
		if (www.error == null) {
			renderer.material.mainTexture = www.texture;
		}
	}
}
