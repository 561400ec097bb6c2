/*
 * Runs a level-3 boss through a health-driven state machine. After waiting for the terrain to
 * start moving, it sails in, slows once it reaches a set screen height, becomes a target and
 * starts attacking. ApplyDamage changes the state at health thresholds and switches attack
 * components on and off, and Update enables the attack for the current state each frame. At zero
 * health, a series of explosions starts, and the first Dead frame breaks the model, drops awards
 * and ends the level.
 */
using UnityEngine;
using System.Collections;

public class L3Boss01 : MonoBehaviour {
	
	public Material brokenMaterial;
	public Transform[] brokenBody;
	public GameObject explodeParticles;
	public GameObject explodeSoundEffect;
	public Transform[] awardPrefab;
	public Transform CyclicTerrain;
	public Transform[] SmokingParticles;
	
	private int _currentBlood;	//目前血量
	public int maxBlood = 200;	//最大血量
	private float _currentSpeed = 13;	//目前速度 13f
	private bool AnimaPlay = true;
	
	private L3Boss1State _l3Boss1State;
	private Animation cannonAnima;
	private Attack[] attackScript;	//脚本组件
	private CyclicTerrainMove _terrainMoveScript;
	private Transform _thisTransform;
	private MaterialFlash flash;

	void Start () {
		_thisTransform = transform;
		flash = _thisTransform.GetComponent<MaterialFlash>();	//脚本组件挂在 材质上的
		_currentBlood = maxBlood;	//当前血量等于 最大血量
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();	//boss战开始
		cannonAnima = _thisTransform.GetComponentInChildren<Animation>();	//大炮动画
		// All attached Attack components are collected in component order, and at least four are
		// needed.
		attackScript = _thisTransform.GetComponents<Attack>();	//脚本组件attack 获取全部
		_terrainMoveScript = CyclicTerrain.GetComponent<CyclicTerrainMove>();	//组建
	}
	
	void ApplyDamage(int damage) {
		_currentBlood -= damage;	//当前血量减去伤害
		flash.Flash();
		if(_currentBlood <= 0) {
			_l3Boss1State = L3Boss1State.Dead;
			attackScript[0].enabled = false;	//组件脚本身上的属性
			attackScript[1].enabled = false;	//组件脚本身上的属性
			attackScript[2].enabled = false;	//组件脚本身上的属性
			attackScript[3].enabled = false;	//组件脚本身上的属性
			StartCoroutine("explodeParticlesInstan");
		} else if(_currentBlood <= maxBlood*0.25f ) {	//血量小于等于1/4最大的
			_l3Boss1State = L3Boss1State.Shoot4;	//发射状态
			attackScript[0].enabled = false;	//组件脚本身上的属性
			attackScript[1].enabled = false;	//组件脚本身上的属性
			// The AnimaPlay flag keeps the cannon animation from restarting on every later hit.
			if(AnimaPlay) {
				cannonAnima.Play();
				AnimaPlay = false;
			}
		} else if(_currentBlood <= maxBlood*0.5f ) {	//依照次推演
			attackScript[0].enabled = false;	//组件脚本身上的属性
			attackScript[1].enabled = false;	//组件脚本身上的属性
			_l3Boss1State = L3Boss1State.Shoot3;
		} else if(_currentBlood <= maxBlood*0.75f ) {
			_l3Boss1State = L3Boss1State.Shoot2;
		}
	}
	
	IEnumerator explodeParticlesInstan() {
		// Explosions repeat every 0.05 s from 0.1 s until 3.5 s, about 69 in all.
		InvokeRepeating("explodeParticlesInstan1",0.1f,0.05f);	//重复调用() 0.1/0.05
		yield return new WaitForSeconds (3.5f);
		CancelInvoke ("explodeParticlesInstan1");	//关闭方法
	}
	
	void explodeParticlesInstan1() {
		Instantiate(explodeParticles, _thisTransform.position+new Vector3(Random.Range (-10f, 10f),Random.Range (-10f, 10f),Random.Range (0, 15f)), _thisTransform.rotation);
	}
	
	void Update () {
	
	if(Master.gameState != GameState.Running) {
		return;
	}
	
		// The boss stays in place until the terrain starts moving, and after that it advances
		// every frame, even after death.
		if(_l3Boss1State != L3Boss1State.Init) {	//不是初始状态
			_thisTransform.Translate(Vector3.forward*Time.deltaTime*_currentSpeed);
		}
		switch(_l3Boss1State) {
		case L3Boss1State.Init:
			if(_terrainMoveScript.startMove) {	//如果组件的startmove为真
				for(int i=0; i<SmokingParticles.Length; i++) {
					SmokingParticles[i].particleEmitter.emit = true;
				}
				_l3Boss1State = L3Boss1State.Move;
				_thisTransform.position = new Vector3(_thisTransform.position.x, 6, _thisTransform.position.z);
			}
			break;
			
		case L3Boss1State.Move:
			// The boss starts slowing once its screen y reaches 60% of the screen height minus 75,
			// which is 573 on a 1080-pixel screen. The terrain's max speed is pinned to its
			// current speed at that point.
			if(Camera.main.WorldToScreenPoint(_thisTransform.position).y >= Screen.height*0.6f-75) {
				_currentSpeed = Mathf.Lerp(_currentSpeed, 3f, Time.deltaTime);	//速度在13~3之间变化
				_terrainMoveScript.maxSpeed = _terrainMoveScript.speed;	//地形最大速度设为当前速度
				// Lerp never quite reaches 3, so speed snaps to 3 below 3.3, and the boss then
				// becomes a target and moves to Shoot1.
				if(_currentSpeed <= 3.3f) {
					_currentSpeed = 3;
					tag = "Enemy";
					_l3Boss1State = L3Boss1State.Shoot1;
				}
			}
			break;

		case L3Boss1State.Shoot1:
			attackScript[0].enabled = true;
			break;
			
		case L3Boss1State.Shoot2:
			attackScript[1].enabled = true;
			break;
			
		case L3Boss1State.Shoot3:
			attackScript[2].enabled = true;
			break;
			
		case L3Boss1State.Shoot4:
			attackScript[3].enabled = true;
			break;
			
		case L3Boss1State.Dead:
			// The tag changes from Enemy to Dead inside this block, so the death effects, awards
			// and level end run only once.
			if(tag == "Enemy") {
				for(int i=0; i<SmokingParticles.Length; i++) {
					SmokingParticles[i].particleEmitter.emit = false;	//粒子发射状态为关闭
				}
				tag = "Dead";
				GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd();	//boss战结束
				Instantiate(explodeSoundEffect, _thisTransform.position, Quaternion.identity);	//爆炸声效
				Instantiate(explodeParticles, _thisTransform.position+new Vector3(0, 5, -15), _thisTransform.rotation);
				Instantiate(explodeParticles, _thisTransform.position+new Vector3(10, 5, 0), _thisTransform.rotation);
				for(int i=0; i<brokenBody.Length; i++) {
					brokenBody[i].renderer.material = brokenMaterial;	//挂在材质上的材质 = 破碎材质
				}
				InsAward();
				GameObject.FindWithTag("Manager").SendMessage("LevelOver");
			}
			break;
		}
	}
	
	void InsAward() {
		Vector3 dropPos = Attack.CountTarget(_thisTransform.position, true);
		for(int i=0; i<awardPrefab.Length; i++) {
			// Awards scatter within ±4 units on x and z around the projected drop point and keep
			// their prefab rotation.
			Instantiate(awardPrefab[i], dropPos+new Vector3(Random.Range(-4f, 4f), 0, Random.Range(-4f, 4f)), awardPrefab[i].rotation);
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Trigger") {
			enabled = true;
		}
	}
	
    enum L3Boss1State{
		Init,
		Move,
		Shoot1,
		Shoot2,
		Shoot3,
		Shoot4,
		Dead,	//死亡
	}
}
