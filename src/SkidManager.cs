using UnityEngine;

/// <summary>
/// Keeps a fixed pool of 70 tread marks that lives across scene loads.
/// </summary>
public class SkidManager : MonoBehaviour {

	public Transform bossSkidPrefab;
	private static int _bossSkidLength = 70;
	/// <summary>
	/// Static, so the pool holds the first SkidManager's instances; a later one removes itself.
	/// </summary>
	private static Transform[] _bossSkid = new Transform[_bossSkidLength];
	private Transform _thisTransform;
	
	void Start () {
		// A manager kept from an earlier load already holds the pool, so this copy goes.
		if (_bossSkid[0] != null) {
			Destroy(gameObject);
			return;
		}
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
