/*
 * Fades a pooled skid mark and hands it back to SkidManager. Alpha drops by 0.03 each second the
 * game is running, about 34 s in all, then resets to 1 so the mark can be reused.
 */
using UnityEngine;

public class TankSkid : MonoBehaviour {

	public Transform skid;
	private Material _skidMaterial;
	
	void Start () {
		_skidMaterial = skid.renderer.material;
		InvokeRepeating("DestroySkid", 0, 1);
		_started = true;
	}
	
	private bool _started;
	
	void OnEnable()
	{
		// The first enable comes before Start, which starts the fade itself.
		if(_started)
		{
			InvokeRepeating("DestroySkid", 0, 1);
		}
	}
	
	private float _alpha = 1;
	void DestroySkid()
	{
		if (Master.gameState != GameState.Running)
			return;
		_alpha -= 0.03f;
		if(_alpha <= 0)
		{
			_alpha = 1;
			SkidManager.DestroySkid(transform);
			CancelInvoke("DestroySkid");
		}
		_skidMaterial.SetColor("_Color", new Color(1, 1, 1, _alpha));
	}
}
