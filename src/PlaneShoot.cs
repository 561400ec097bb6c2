using UnityEngine;

/// <summary>
/// The player's gun: while the plane flies in the run it fires BulletMaster's bullets every
/// fireTime seconds in the current power type, straight up the screen. One shot is one bullet,
/// whose texture (BulletMaster's, by the bullet level) draws the level's spread: M a row, W a fan;
/// I fires the laser with its light bullets. A NULL power type (climbing or diving) holds fire.
/// </summary>
public class PlaneShoot : MonoBehaviour {
	public float fireTime = 0.15f;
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
			BulletMaster.CreateLaser(transform, transform.position, control.rotation, level);
		}
		BulletMaster.FireBullet(transform.position, control.rotation, level - 1);
		if (muzzle) {
			muzzle.active = true;
		}
	}
}
