/*
 * Keeps pools of player bullets and the player's laser for static callers. Start copies the
 * inspector prefabs and textures into static fields and prebuilds 100 line bullets and 50 light
 * bullets as inactive children of this persistent object; the static methods rely on this having
 * run. FireBullet chooses a pool and a texture from PlaneMaster's bullet level and power type. The
 * laser is one shared instance, made on first request and shown or hidden as the power type
 * changes.
 */
using UnityEngine;

public class BulletMaster : MonoBehaviour {
	public GameObject GuideBullet;
	public GameObject AmmoPref;
	private static GameObject Ammo;
	public GameObject lineBullet;
	/// <summary>
	/// This is the line bullet pool. _lineBulletIndex is the next slot to try, and it carries over
	/// between calls.
	/// </summary>
	private static  GameObject[] _lineBullets = new GameObject[100];
	private static int _lineBulletIndex;
	public GameObject LightBullet;
	private static GameObject[] LightBullets = new GameObject[50];
	private static int _lightBulletIndex;
	public Texture[] lineTex = new Texture[6];
	public Texture[] sectorTex = new Texture[6];
	private static Texture[] _lineTex = new Texture[6];
	private static Texture[] _sectorTex = new Texture[6];
	private Transform _thisTransform;
	private static GameObject guideBullet;
	public GameObject _ShadowObject;
	public static GameObject ShadowObject;
	public GameObject _Laser1;
    public static GameObject Laser1;
	private static GameObject laser;
	private static GameObject laserLeft;
	private static GameObject laserRight;
	// Use this for initialization
	
	void Start () {
		DontDestroyOnLoad(gameObject);
		_thisTransform = transform;
		_lineBulletIndex = 0;
		_lightBulletIndex = 0;
		_lineTex = lineTex;
		_sectorTex = sectorTex;
		Ammo = AmmoPref;
		guideBullet = GuideBullet;
	    Laser1 = _Laser1;
		ShadowObject = _ShadowObject;
		
		for (int i = 0; i < _lineBullets.Length; i++) 
		{
			_lineBullets[i] = (GameObject)Instantiate(lineBullet, new Vector3(0,0,-100), Quaternion.identity);
			_lineBullets[i].transform.parent = _thisTransform;
			_lineBullets[i].SetActiveRecursively(false);
		}
		
		for (int i = 0; i < LightBullets.Length; i++) 
		{
			LightBullets[i] = (GameObject)Instantiate(LightBullet, new Vector3(0,0,-100), Quaternion.identity);
			LightBullets[i].transform.parent = _thisTransform;
			LightBullets[i].SetActiveRecursively(false);
		}
	}
	


	/// <summary>
	/// Moves every pooled bullet far off to z -1000 without deactivating it, so each bullet's
	/// active flag is left as it is.
	/// </summary>
	public static void reset() {
		for (int i = 0; i < _lineBullets.Length; i++) 
		{
			_lineBullets[i].transform.position = new Vector3(0,0,-1000);
		}
		
		for (int i = 0; i < LightBullets.Length; i++) 
		{
			LightBullets[i].transform.position = new Vector3(0,0,-1000);
		}
	}
	public static void CreateAmmo(Vector3 position)
	{
		Instantiate(Ammo, position, Quaternion.Euler(60,0 ,0));
	}
	
	public static void FireBullet(Vector3 position, Quaternion rotation, int texType = 0)
	{
		// Bullet level 1 overrides the power type: every shot is a line bullet with texture 5, and
		// the laser is left alone.
		if(PlaneMaster.BulletLevel == 1)
		{
			UpdateBulletTexture(position, rotation, _lineTex[5]);
			return;
		}
		
		if(PlaneMaster.powerType != PowerType.FIRETYPE_I)
		{
			HideLaser();
		}
		// texType indexes the six-entry texture arrays, so it must be 0 to 5.
		if(PlaneMaster.powerType == PowerType.FIRETYPE_W)
		{
			UpdateBulletTexture(position, rotation, _sectorTex[texType]);
		}
		else if(PlaneMaster.powerType == PowerType.FIRETYPE_M)
		{
			UpdateBulletTexture(position, rotation, _lineTex[texType]);
		}
		else if( PlaneMaster.powerType == PowerType.FIRETYPE_IFULL || PlaneMaster.powerType == PowerType.FIRETYPE_I)
		{
			// Uses the same forward scan as UpdateBulletTexture, but over the light bullet pool.
			while (_lightBulletIndex < LightBullets.Length) 
			{
				if(!LightBullets[_lightBulletIndex].active)
				{
					LightBullets[_lightBulletIndex].transform.position = position;
					LightBullets[_lightBulletIndex].transform.rotation = rotation;
					LightBullets[_lightBulletIndex].SetActiveRecursively(true);
					_lightBulletIndex++;
					break;
				}
				_lightBulletIndex++;
			}
			if(_lightBulletIndex >= LightBullets.Length)
				_lightBulletIndex = 0;
		}
	}
	
	public static void CreateGuideBullet(Vector3 position, Quaternion rotation)
	{
		Instantiate(guideBullet, position, rotation);			
	}
	
	public static void ShowLaser()
	{
		if(laser && !laser.active)
		{
		 	laser.SetActiveRecursively(true);
		}
	}
	
	public static void HideLaser()
	{
		if(laser && laser.active)
		{
		 	laser.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// A fission laser is a new instance on each call; it is parented and not kept. Otherwise the
	/// one shared laser is made only if it doesn't exist yet. In both cases the shared laser is
	/// shown if it exists, and the static laser type is set.
	/// </summary>
	public static void CreateLaser(Transform parent, Vector3 position, Quaternion rotation, int type, bool isFission = false)
	{
		if (isFission)
		{
			GameObject fissionLaser = (GameObject)Instantiate(Laser1, position, rotation);
			fissionLaser.transform.parent = parent;
			fissionLaser.transform.localScale = new Vector3(1, 1, 1);
		}
		else if(!laser)
		{
			laser = (GameObject)Instantiate(Laser1, position, rotation);
			laser.transform.parent = parent;
			laser.transform.localScale = new Vector3(1, 1, 1);
		}
		
		
		ShowLaser();
		LaserContral.LaserType = type;
	}
	
	/// <summary>
	/// Parks a bullet at z -100 and deactivates it, which lets the scans in FireBullet and
	/// UpdateBulletTexture pick it again.
	/// </summary>
	public static void ReturnToPool(GameObject bullet)
	{
		bullet.transform.position = new Vector3(0,0,-100);
		bullet.SetActiveRecursively(false);
	}
	
	public static void UpdateBulletTexture(Vector3 position, Quaternion rotation, Texture texture)
	{
		// Scans from the cursor to the end for the first inactive bullet. If it reaches the end
		// without finding one, the cursor wraps to 0 but this call fires nothing. Example: with
		// 100 slots, cursor at 98 and slots 98 and 99 active, the shot is skipped and the next
		// call starts at 0.
		while (_lineBulletIndex < _lineBullets.Length) 
		{
			if(!_lineBullets[_lineBulletIndex].active)
			{
				_lineBullets[_lineBulletIndex].transform.position = position;
				_lineBullets[_lineBulletIndex].transform.rotation = rotation;
				_lineBullets[_lineBulletIndex].SetActiveRecursively(true);
				// The texture is set on the child named bullet after activation, so each shot sets
				// its own texture.
				_lineBullets[_lineBulletIndex].transform.FindChild("bullet").renderer.material.mainTexture = texture;
				_lineBulletIndex++;
				break;
			}
			_lineBulletIndex++;
		}
		if(_lineBulletIndex >= _lineBullets.Length)
			_lineBulletIndex = 0;
	}
	
}
