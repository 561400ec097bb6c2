using UnityEngine;

/// <summary>
/// Keeps a fixed pool of 70 tread marks that lives across scene loads.
/// </summary>
public class SkidManager : MonoBehaviour {

	public Transform bossSkidPrefab;
	private static int _bossSkidLength = 70;
	/// <summary>
	/// Static, so the pool holds the last SkidManager's instances; a second one would overwrite it.
	/// </summary>
	private static Transform[] _bossSkid = new Transform[_bossSkidLength];
	private Transform _thisTransform;
	
	void Start () {
		DontDestroyOnLoad(gameObject);
		_thisTransform = transform;
		for (int i = 0; i < _bossSkidLength; i++) 
		{
			_bossSkid[i] = (Transform)Instantiate(bossSkidPrefab, _thisTransform.position, _thisTransform.rotation);
			_bossSkid[i].parent = _thisTransform;
			_bossSkid[i].gameObject.SetActiveRecursively(false);
		}
	}
	
	public static void CreateBossSkid(Vector3 pos, Quaternion rotate)
	{
		// When all 70 are active, the request is dropped silently.
		for (int i = 0; i < _bossSkidLength; i++) 
		{
			if(!_bossSkid[i].gameObject.active)
			{
				_bossSkid[i].position = pos;
				_bossSkid[i].rotation = rotate;
				_bossSkid[i].gameObject.SetActiveRecursively(true);
				break;
			}
		}
	}
	
	public static void DestroySkid(Transform skid)
	{
		skid.gameObject.SetActiveRecursively(false);
	}
}
