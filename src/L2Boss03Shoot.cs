/*
 * Aims the sea boss's turrets and fires its weapons in phases set by L2Boss03Control. In State1
 * the front turrets sweep and fire, and in State2 three slower weapons fire. Update starts each
 * coroutine only while its startShoot flag is true and clears the flag at once. Each coroutine
 * waits, fires if its turret is still alive and only then sets the flag again, so each weapon
 * fires in a single chain that stops for good once its part dies. Bullets are placed with the
 * control script's CountTarget projection.
 */
using UnityEngine;
using System.Collections;

public class L2Boss03Shoot : MonoBehaviour {
	public Transform[] rotateAxis;
	public Transform[] bulletPos;
	public GameObject[] muzzle;
	public Transform[] bulletPrefab;
	public float[] emissionRate;
	
	private float angle = 60;	//角度 子弹方向
	private float angle1 = 60;
	private float angle2 = -60;
	/// <summary>
	/// One re-arm flag per weapon chain, all true at Start so that each chain begins on its phase's
	/// first frame.
	/// </summary>
	private bool[] startShoot = new bool[6];	//射击布尔值
	private L2Boss03Control _l2Boss3Control;	//添加boss3组建控制脚本
	
	void Start () {
		_l2Boss3Control = transform.GetComponent<L2Boss03Control>();
		for(int i =0; i<startShoot.Length; i++) {
			startShoot[i] = true;
		}
	}
	
	void Update () {
	
		if(Master.gameState != GameState.Running) {
			return;
		}
	
		switch(L2Boss03Control.l2Boss3State) {
		case L2Boss03Control.L2Boss3State.State1:
			Rotate1();
			Rotate2();
			if(startShoot[0]) {
				StartCoroutine(Shoot1());
				startShoot[0] = false;
			}
			if(startShoot[1]) {
				StartCoroutine(Shoot2());
				startShoot[1] = false;
			}
			break;
		case L2Boss03Control.L2Boss3State.State2:
			// Chains 2, 4 and 3 run in parallel with 5 s, 8 s and 5 to 10 s delays.
			if(startShoot[2]) {
				StartCoroutine(Shoot3());
				startShoot[2] = false;
			}
			if(startShoot[4]) {
				StartCoroutine(Shoot5());
				startShoot[4] = false;
			}
			if(startShoot[3]) {
				StartCoroutine(Shoot4());
				startShoot[3] = false;
			}
			break;
		}
	}
	
	IEnumerator Shoot1() {	//射击协程程序
		// Fires twice as often once block 0 reports half health.
		if(L2Boss03Control.boxCollisionScript[0].halfBlood) {
			yield return new WaitForSeconds(0.25f);
		} else {
			yield return new WaitForSeconds(0.5f);
		}
		if(rotateAxis[0].tag == "Enemy") {
			muzzle[0].active = true;	//设为激活 甲板炮口
			muzzle[1].active = true;
			Instantiate(bulletPrefab[0], _l2Boss3Control.CountTarget(bulletPos[0].position, true), bulletPos[0].rotation);
			// The second shot uses bulletPos[11], so bulletPos needs at least 12 entries.
			Instantiate(bulletPrefab[0], _l2Boss3Control.CountTarget(bulletPos[11].position, true), bulletPos[11].rotation);
			startShoot[0] = true;
		}
	}
	
	void Rotate1() {
		if(rotateAxis[0].tag != "Enemy") {
			return;
		}
		
		// Below half health the turret spins freely at 50 degrees per second instead of sweeping.
		if(L2Boss03Control.boxCollisionScript[0].halfBlood) {	//如果血量低于一半
			rotateAxis[0].Rotate(Vector3.up*Time.deltaTime*50);	//持续转动
		} else {
			// DeltaAngle maps the 0 to 360 Euler yaw to -180 to 180, so 300 reads as -60. The
			// target flips at ±58 because Lerp only approaches ±60 and never reaches it.
			float yaw = Mathf.DeltaAngle(0, rotateAxis[0].eulerAngles.y); //两个参数之间的差 数学计算
			if(yaw >= 58) {
				angle = -60;
			} else if(yaw <= -58) {
				angle = 60;
			}
			rotateAxis[0].rotation = Quaternion.Lerp(rotateAxis[0].rotation, Quaternion.Euler(0, angle, 0), Time.deltaTime);
		}
	}
	
	IEnumerator Shoot2() {
		yield return new WaitForSeconds(0.5f);
		if(rotateAxis[1].tag == "Enemy") {
			Vector3 pos = _l2Boss3Control.CountTarget(bulletPos[1].position, true);
			muzzle[2].active = true;
			Instantiate(bulletPrefab[1], pos, bulletPos[1].rotation);
		}
		if(rotateAxis[2].tag == "Enemy") {
			Vector3 pos = _l2Boss3Control.CountTarget(bulletPos[2].position, true);
			muzzle[3].active = true;
			Instantiate(bulletPrefab[1], pos, bulletPos[2].rotation);
		}
		// The chain goes on while at least one of the two side turrets is alive.
		if(rotateAxis[1].tag == "Enemy" || rotateAxis[2].tag == "Enemy") {
			startShoot[1] = true;
		}
	}
	
	void Rotate2() {
		if(rotateAxis[1].tag == "Enemy") {
			// This turret sweeps between 0 and 60 degrees and the other between 0 and -60, each
			// turning back within about 2 degrees of the far end and 1 degree of zero.
			float yaw = Mathf.DeltaAngle(0, rotateAxis[1].eulerAngles.y);
			if(yaw >= 58) {
				angle1 = 0;
			} else if(yaw <= 1) {
				angle1 = 60;
			}
			rotateAxis[1].rotation = Quaternion.Lerp(rotateAxis[1].rotation, Quaternion.Euler(0, angle1, 0), Time.deltaTime*1.5f);
		}
		
		if(rotateAxis[2].tag == "Enemy") {
			float yaw = Mathf.DeltaAngle(0, rotateAxis[2].eulerAngles.y);
			if(yaw <= -58) {
				angle2 = 0;
			} else if(yaw >= -1) {
				angle2 = -60;
			}
			rotateAxis[2].rotation = Quaternion.Lerp(rotateAxis[2].rotation, Quaternion.Euler(0, angle2, 0), Time.deltaTime*1.5f);
		}
	}
	
	IEnumerator Shoot3() {
		yield return new WaitForSeconds(5);
		if(rotateAxis[3].tag == "Enemy") {
			muzzle[4].active = true;
			Instantiate(bulletPrefab[2], _l2Boss3Control.CountTarget(bulletPos[3].position, true), bulletPos[3].rotation);
			startShoot[2] = true;
		}
	}
	
	IEnumerator Shoot5() {
		yield return new WaitForSeconds(8);
		if(rotateAxis[4].tag == "Enemy") {
			muzzle[5].active = true;
			Instantiate(bulletPrefab[2], _l2Boss3Control.CountTarget(bulletPos[4].position, true), bulletPos[4].rotation);
			startShoot[4] = true;
		}
	}
	
	IEnumerator Shoot4() {	//子弹射击协程程序
		// Fires every 5 s below half health, otherwise every 10 s.
		if(L2Boss03Control.boxCollisionScript[5].halfBlood) {
			yield return new WaitForSeconds(5);
		} else {
			yield return new WaitForSeconds(10);
		}
		// Unlike the other chains, this one keeps firing for any tag except Dead, so an Untagged
		// part still fires. It fires six shots, from bulletPos 5 to 10.
		if(rotateAxis[5].tag != "Dead") {
			for(int i=5; i<11; i++) {
				Instantiate(bulletPrefab[3], _l2Boss3Control.CountTarget(bulletPos[i].position, true), bulletPos[i].rotation);
			}
			startShoot[3] = true;
		}
	}
}
