/*
 * Runs a destructible enemy building. It opens on start, arms its first Attack after five seconds
 * and checks its screen position every half second. Damage lowers maxBlood, and at zero or below
 * it is tagged Dead, its weapon stops, explosion effects spawn and award prefabs scatter. Passing
 * below mid-screen also closes it and stops its attack.
 */
using UnityEngine;
public class Building :MonoBehaviour {
	public Transform animaBuilding;
	public Transform[] brokenBody;
	public GameObject explodeParticles;
	public GameObject explodeSoundEffect;
	public Transform[] awardPrefab;
	public Texture brokenTex;
	public int maxBlood = 200;
	private Attack[] _attackScript;
	private Animation _Anima;
	private MaterialFlash flash;
	private bool _animaStop;
	private Transform _thisTransform;
	#region
	void Start () {
		_thisTransform = transform;
		UIManager.AddEnemyCount();
		_Anima = animaBuilding.GetComponentInChildren<Animation>();
		_attackScript = _thisTransform.GetComponents<Attack>();
		flash = _thisTransform.GetComponent<MaterialFlash>();
		_Anima.Play("open");
		Invoke("Shoot",5);
		InvokeRepeating("Destroy",5,0.5f);
	}
	void ApplyDamage(int damage){
		maxBlood -= damage;
		flash.Flash();
		if(maxBlood <= 0){//破坏了
			_thisTransform.tag = "Dead";
			brokenBody[0].renderer.enabled = false;
			// _animaStop lets the close animation play only once, whether damage or the position
			// check shuts the building.
			if(!_animaStop){
				_animaStop = true;
				_Anima.Play("close");
			}
			// Only the first Attack component is toggled, here and in Shoot and Destroy.
			_attackScript[0].enabled = false;
			GameObject.Instantiate(explodeSoundEffect, _thisTransform.position, Quaternion.identity);
		    GameObject.Instantiate(explodeParticles, _thisTransform.position, _thisTransform.rotation);
			InsAward();
		}
	}
	void Destroy () {
		float screenY =  Camera.main.WorldToScreenPoint(_thisTransform.position).y;
		// At -5 pixels or lower nothing changes; from there up to half the screen height it shuts
		// down.
		if(screenY <= -5){
		}else if(screenY < Screen.height*0.5f){
			if(!_animaStop){
				_animaStop = true;
				_Anima.Play("close");
			}
			_thisTransform.tag = "Dead";
			_attackScript[0].enabled = false;
		}
	}
	void Shoot () {
		_thisTransform.tag = "Enemy";
		_attackScript[0].enabled = true;
	}
	void InsAward () {
		Vector3 awardPos = Attack.CountTarget(_thisTransform.position,true);
		for(int i = 0;i<awardPrefab.Length;i++){
		     // Each award lands within 4 units on x and z of the point from Attack.CountTarget.
		     Instantiate(awardPrefab[i], awardPos+new Vector3(Random.Range(-4.0f,4.0f),0,Random.Range(-4.0f,4.0f)), awardPrefab[i].rotation);
		}
	}
	#endregion
	
	#region trigger
	void OnTriggerEnter(Collider other){
			if(other.gameObject.tag =="Trigger"){
				enabled = true;
			}
		}
	#endregion	
	
}
