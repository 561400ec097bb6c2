using UnityEngine;

/// <summary>
/// The player's gun: while the plane flies in the run it fires BulletMaster's bullets every
/// fireTime seconds in the current power type, straight up the screen. The bullet level (1 to 5)
/// gives the number of bullets: M fires them in a row, W in a fan; I fires the laser with its
/// light bullets. A NULL power type (climbing or diving) holds fire.
/// </summary>
public class PlaneShoot : MonoBehaviour {
	public float fireTime = 0.15f;
	public float spacing = 1.5f;
	public float fanAngle = 10;
	public GameObject muzzle;
	
	private float _time;
	
	void Update () {
		if (Master.gameState != GameState.Running || PlaneMaster.powerType == PowerType.NULL) {
			return;
		}
		if (PlaneMaster.planeState != PlaneState.PlaneWar && PlaneMaster.planeState != PlaneState.PlaneInvincible && PlaneMaster.planeState != PlaneState.PlaneShield) {
			return;
		}
		_time += Time.deltaTime;
		if (_time < fireTime) {
			return;
		}
		_time = 0;
		Fire();
	}
	
	void Fire() {
		Transform control = transform.parent;
		int level = PlaneMaster.BulletLevel;
		if (PlaneMaster.powerType == PowerType.FIRETYPE_I || PlaneMaster.powerType == PowerType.FIRETYPE_IFULL) {
			BulletMaster.CreateLaser1(transform, transform.position, control.rotation, level);
		}
		for (int i = 0; i < level; i++) {
			float side = i - (level - 1) * 0.5f;
			if (PlaneMaster.powerType == PowerType.FIRETYPE_W) {
				BulletMaster.Instantiate1(transform.position, control.rotation * Quaternion.Euler(0, side * fanAngle, 0), level - 1);
			} else {
				BulletMaster.Instantiate1(transform.position + control.right * side * spacing, control.rotation, level - 1);
			}
		}
		if (muzzle) {
			muzzle.active = true;
		}
	}
}
