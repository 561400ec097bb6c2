/*
 * Moves an enemy bullet forward each running frame and hurts the player on contact, with damage
 * chosen from Demage by level.
 */
using UnityEngine;

public class NPCBullet : MonoBehaviour {
	
	public float bulletSpeed = 50f;
	public int[] Demage;
	
	private int _Demage;
	private Transform _thisTransfrom;
	private float _creartTime;
	
	void Start () {
		
		// Level indices 0 to 5 pick the matching Demage entry; any other index leaves the damage
		// at zero.
		switch(UIManager._levelTitleIndex){
		case 0:
			_Demage = Demage[0];
			break;
		case 1:
			_Demage = Demage[1];
			break;
		case 2:
			_Demage = Demage[2];
			break;
		case 3:
			_Demage = Demage[3];
			break;
		case 4:
			_Demage = Demage[4];
			break;
		case 5:
			_Demage = Demage[5];
			break;
		}
		
		_creartTime = 0f;
		_thisTransfrom = transform;
	}
	

	void Update () {
		switch(Master.gameState){
		case GameState.Running:
			_thisTransfrom.Translate(_thisTransfrom.forward*Time.deltaTime*bulletSpeed,Space.World);
			_creartTime+=Time.deltaTime;
			// Lifetime counts only running time, so a paused bullet does not expire.
			if(_creartTime>10f){
				Destroy(gameObject);
			}
			break;
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			PlaneMaster.ApplyDamage(_Demage);
			Destroy(gameObject);
		}
	}
}
