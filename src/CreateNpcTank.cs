/*
 * Spawns NPC tanks in one of three modes chosen by creatWay, and hands each tank its settings
 * through NpcTank.SetVariable. way1 spawns one tank at this object's position on Start, then
 * removes the spawner. way2 acts as a damageable structure that keeps one tank alive at tankPos:
 * Update spawns a replacement whenever the last tank is gone, until TankNum runs out or the
 * structure is destroyed. Destroying the structure sends its current tank into the falling Down
 * state. way3 spawns TankNum tanks every intervalCreat seconds after startActivity, then removes
 * itself.
 */
using UnityEngine;

public class CreateNpcTank : MonoBehaviour {
	
	public float scaleValue = 1;
	public CreatWay creatWay;
	public Transform tankPrefab;
	public Transform[] tankPathPos;
	public GameObject awardPrefab;
	public int tankBlood = 50;
	public float screenOutSpeed = 10;
	public float screenInSpeed = 5;
	public float startActivity;
	public float setEnemyWaitTime;
	public int awardNum = 10;
	public float shootWaitTime;
	
	public bool isAttack = true;
	public bool isEnemy = true;
	public bool destroy = true;
	
	public float intervalCreat = 2;
	public int TankNum = 1;
	public Transform tankPos;
	
	public Transform[] bridge;
	public int bridgeBlood = 100;
	public Transform[] houseBody;
	public Texture brokenHouse;
	
	public GameObject explodeSoundEffect;
	public GameObject explodeEffect;
	public Transform[] explodePos;
	
	private Transform[] ruinsArr;
	private Transform _tank;
	private Transform _thisTransform;
	private NpcTank npcTankScript;
	private MaterialFlash flash;
	
	
	public enum CreatWay{
		way1,
		way2,
		way3
	}
	
	void Start () {
		_thisTransform = transform;
		switch(creatWay)
		{
			case CreatWay.way1:
				InitTank();
			break;
			
			case CreatWay.way2:
				// Sized before any spawn lowers TankNum, so it holds one slot per tank; only this
				// branch allocates it.
				ruinsArr = new Transform[TankNum];
				flash = _thisTransform.GetComponent<MaterialFlash> ();
				// The structure becomes a target only after setEnemyWaitTime seconds.
				Invoke("SetTag", setEnemyWaitTime);
				if(destroy)
					InvokeRepeating("DestroyOneSelf", 2, 1);
			break;
			
			case CreatWay.way3:
				InvokeRepeating("InitTank",startActivity, intervalCreat);
				if(destroy)
					InvokeRepeating("DestroyOneSelf", 2, 1);
			break;
		}
		
	}
	
	void SetTag()
	{
		_thisTransform.tag = "Enemy";
	}
	
	/// <summary>
	/// Hits subtract from bridgeBlood; flash is fetched only in the way2 branch of Start. At zero
	/// or below, the spawner is tagged Dead, which both Update and InitTank read.
	/// </summary>
	void ApplyDamage(int damage)
	{
		 bridgeBlood -= damage;
		 flash.Flash();
		 if(bridgeBlood <= 0)
		 {
		 	_thisTransform.tag = "Dead";
			// The bridge swaps its look: the first two renderers hide and the third one shows.
			if (bridge.Length > 0)
			{
				bridge[0].renderer.enabled = false;
				bridge[1].renderer.enabled = false;
			    bridge[2].renderer.enabled = true;
			}
			

			
			if(brokenHouse)
				for (int i = 0; i < houseBody.Length; i++) 
				{
					houseBody[i].renderer.material.mainTexture = brokenHouse;
				}
			for (int i = 0; i < explodePos.Length; i++) 
			{

				Instantiate(explodeEffect, explodePos[i].position, explodePos[i].rotation);
			}
			// Without explosion points, one explosion plays at the spawner itself; the sound
			// always plays once.
			if (explodePos.Length == 0)
			{
			 	Instantiate(explodeEffect, _thisTransform.position, _thisTransform.rotation);
			}
			Instantiate(explodeSoundEffect, _thisTransform.position, _thisTransform.rotation);
		 }
	}
	
	void Update () {
		if (Master.gameState != GameState.Running)
			return;
		
		// Only way2 spawns from Update; the other modes spawn from Start or InvokeRepeating.
		if(creatWay != CreatWay.way2)
		 	return;
		 
		 if(_thisTransform.tag == "Dead")
		 {
		 	// Unity's null check treats a destroyed tank as null, so only a living tank on a
		 	// bridge is sent into Down.
		 	if(_tank != null && bridge.Length > 0)
		 	{
		 		npcTankScript._tankState = NpcTank.TankState.Down;
		 	}
		 }
		 else
		 {
		 	// Called every frame while the structure is alive; the guard in InitTank spawns only
		 	// when there is no living tank.
		 	InitTank();
		 }
	}
	
	private void InitTank()
	{
		switch(creatWay)
		{
			case CreatWay.way1:
			Quaternion rotate = Quaternion.LookRotation(tankPathPos[0].position - _thisTransform.position);
			_tank =  (Transform)Instantiate(tankPrefab, _thisTransform.position, rotate);
			_tank.localScale = new Vector3(_tank.localScale.x * scaleValue, _tank.localScale.y * scaleValue, _tank.localScale.z * scaleValue);
			npcTankScript = _tank.GetComponent<NpcTank>();
			npcTankScript.maxBlood = tankBlood;
			npcTankScript.screenInSpeed = screenInSpeed;
			npcTankScript.screenOutSpeed = screenOutSpeed;
			npcTankScript.isEnemy = isEnemy;
			npcTankScript.destroy = destroy;
			npcTankScript.SetVariable(awardPrefab, tankPathPos, null, startActivity, shootWaitTime, isAttack);
			// way1 spawns only once, so the spawner removes itself straight after.
			Destroy(gameObject);
			
			break;
			
			case CreatWay.way2:
			// Only the first tank waits, because startActivity is cleared after it and
			// replacements start at once. Example: TankNum 3 gives at most three tanks over the
			// structure's life.
			if(_tank == null && bridgeBlood > 0 && TankNum>0 )
			{
			 	Quaternion rotate2 = Quaternion.LookRotation(tankPathPos[0].position - tankPos.position);
				_tank =  (Transform)Instantiate(tankPrefab, tankPos.position, rotate2);
				_tank.localScale = new Vector3(_tank.localScale.x * scaleValue, _tank.localScale.y * scaleValue, _tank.localScale.z * scaleValue);
				npcTankScript = _tank.GetComponent<NpcTank>();
				npcTankScript.maxBlood = tankBlood;
				npcTankScript.screenInSpeed = screenInSpeed;
				npcTankScript.screenOutSpeed = screenOutSpeed;
				npcTankScript.isEnemy = isEnemy;
				npcTankScript.destroy = destroy;
				npcTankScript.SetVariable(awardPrefab, tankPathPos, null, startActivity, shootWaitTime, isAttack);
				TankNum--;
				startActivity = 0;
			}
		
			break;
			
			case CreatWay.way3:
				Quaternion rotate3 = Quaternion.LookRotation(tankPathPos[0].position - tankPos.position);
				_tank =  (Transform)Instantiate(tankPrefab, tankPos.position, rotate3);
				_tank.localScale = new Vector3(_tank.localScale.x * scaleValue, _tank.localScale.y * scaleValue, _tank.localScale.z * scaleValue);
				// Cleared before SetVariable, so every way3 tank starts moving at once; the spawn
				// delay already came from InvokeRepeating.
				startActivity = 0;
				npcTankScript = _tank.GetComponent<NpcTank>();
				npcTankScript.maxBlood = tankBlood;
				npcTankScript.screenInSpeed = screenInSpeed;
				npcTankScript.screenOutSpeed = screenOutSpeed;
				npcTankScript.isEnemy = isEnemy;
				npcTankScript.destroy = destroy;
				npcTankScript.SetVariable(awardPrefab, tankPathPos, null, startActivity, shootWaitTime, isAttack);
				TankNum--;
				if(TankNum <= 0)
				{
					CancelInvoke("InitTank");
					Destroy(gameObject);
				}
			break;
		}
	}
	
	/// <summary>
	/// ruinsArr is allocated only in the way2 branch of Start. When it is full, the ruin is not
	/// stored.
	/// </summary>
	public void AddRuins(Transform ruin)
	{
		// Writes ruin into the first empty slot.
		for (int i = 0; i < ruinsArr.Length; i++) 
		{
			if(ruinsArr[i] == null)
			{
				ruinsArr[i] = ruin;	
				break;
			}
		}
	}
	
	private void DestroyOneSelf()
	{
		// Removed once it is two screen heights below the bottom edge. On a 1080 px high screen,
		// that means a screen y of -2160 or less.
		if(Camera.main.WorldToScreenPoint(_thisTransform.position).y <= - Screen.height*2)
		{
			CancelInvoke("DestroyOneSelf");
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Trigger")
		{
			// Turns this component back on when it enters a collider tagged Trigger.
			enabled = true;
			print("Create NpcShip TankNum");
		}
	}
}
