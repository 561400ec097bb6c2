/*
 * Loads asset bundles through Unity's cache. A shared bundle comes from an AssetBundles folder
 * next to the data path, and its load is started at most once. A per-level bundle comes from
 * ServerUrl plus fileName, and its main asset is instantiated.
 */
using UnityEngine;
using System.Collections;

public class LevelAssetManager : MonoBehaviour {
 	public static  WWW levelAssetDownload =null;
	public static string ServerUrl="http://203.0.113.10/u3d/DeathFighter3D/3.5/20130608/";
	public string fileName;
	//下载的资源
	private static bool isSharedDowloaded = false;
	public static LevelAssetManager self ;	
	// Use this for initialization
	void Start () {
		self = this;
		
	}
	public void DownloadSharedAsset()
	{
		if(!isSharedDowloaded)
		{
			// The flag is set before the load starts, so later calls never start a second load,
			// even if this one fails.
			isSharedDowloaded = true ;
			
			StartCoroutine("StartDownloadSharedAsset");
		}
	}
	
	IEnumerator StartDownloadSharedAsset()
	{
		WWW level = WWW.LoadFromCacheOrDownload("file://"+Application.dataPath+"/../AssetBundles/Shared.unity3d",1);
	 	yield return level;
		print("StartDownloadSharedAsset loaded");
	  	AssetBundle levelAssetBundle = level.assetBundle;
	}
	
	
	
	/**
	  *下载加载关卡相关资源
	  */
	IEnumerator StartDownloadAsset()
	{
		// Load'le level
		if(levelAssetDownload!=null)
		{
			 // The previous level bundle is unloaded, together with the objects loaded from it,
			 // before a new one is fetched.
			 levelAssetDownload.assetBundle.Unload(true);
			 levelAssetDownload = null;
		}
		levelAssetDownload = WWW.LoadFromCacheOrDownload(ServerUrl+fileName,21);
	 	yield return levelAssetDownload ;
		if(levelAssetDownload.error != null)
		{
			levelAssetDownload = null;
			yield break;
		}
		print("assetbundle loaded");
		Instantiate(levelAssetDownload.assetBundle.mainAsset);
	}
	
	 
	
}
