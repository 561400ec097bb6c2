/*
 * Runs a boss that slides in toward -z and eases to a slow +z drift once it is low enough on
 * screen. It then fights in three stages, each ending when its hit parts are tagged "Dead". Attack
 * components are read from the boss itself and switched by index, and _execute[0] marks each
 * stage's one-time setup. One Attack enabled in the second stage stays on through the third,
 * together with the eruption particles, until core part 0 dies. Death plays explosions, retextures
 * two broken pieces, spawns awards and reports LevelOver.
 */
using UnityEngine;
using System.Collections;

public class L6Boss1 : MonoBehaviour {
	
	public Transform[] cubeCollision;
	
	public Transform[] brokenBody;
	public Texture brokenTex;
	
	public Transform ParticleEruption;
	
	public Transform[] awardPrefab;
	
	private enum L6Boss1State{Static,Move,Shoot1,Shoot2,Shoot3,Dead};
	private L6Boss1State _l6Boss1State = L6Boss1State.Move;
	
	private Attack[] _attackScript;
	private Transform _thisTransform;
	private float _timeTemp;
	
	/// <summary>
	/// Starts negative so the boss enters moving toward -z; Move raises it toward 3.
	/// </summary>
	private float _currentSpeed = -10;
	
	private bool[] _execute = new bool[1];
	
	void  Start (){
		_thisTransform = transform;
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();
		
		// Component order matters: indices 0–6 are used, so at least seven Attack components are
		// expected on this object.
		_attackScript = _thisTransform.GetComponents<Attack>();
	}
	
	void  Update (){
		GameState gs=Master.gameState;
		if(gs!=GameState.Running)
		{
			return;
		}
		
		if(_l6Boss1State!=L6Boss1State.Static){
			_thisTransform.Translate(Vector3.forward*_currentSpeed*Time.deltaTime,Space.World);
		}
		
		switch(_l6Boss1State){
			case L6Boss1State.Static:{
				break;
			}
			case L6Boss1State.Move:{
				// Brakes once the boss is at or below 70% of screen height minus 75 pixels, e.g.
				// 681 on a 1080-pixel screen.
				if(Camera.main.WorldToScreenPoint(_thisTransform.position).y <= Screen.height*0.7f-75){
					// From -10 with deltaTime 0.02 the speed becomes -10 + 13 × 0.02 = -9.74; at
					// 2.7 or above it snaps to 3.
					_currentSpeed = Mathf.Lerp(_currentSpeed,3,Time.deltaTime);
					if(_currentSpeed>=2.7f){
						_currentSpeed=3;
						_l6Boss1State= L6Boss1State.Shoot1;
					}
				}
				break;
			}
			case L6Boss1State.Shoot1:{
				if(!_execute[0])
				{
					_execute[0]=true;
					cubeCollision[1].tag = "Enemy";
					cubeCollision[2].tag = "Enemy";
					// Attacks 0 and 1 belong to parts 1 and 2; attack 2 stays on until both of
					// those parts are dead.
					_attackScript[0].enabled=true;
					_attackScript[1].enabled=true;
					_attackScript[2].enabled=true;
				}
				
				if(cubeCollision[1].tag=="Dead")
				{
					_attackScript[0].enabled=false;
					
				}
				if(cubeCollision[2].tag=="Dead")
				{
					_attackScript[1].enabled=false;
				}
				// Tags are re-read every frame, so a part that is already dead simply keeps its
				// Attack disabled.
				if(cubeCollision[1].tag=="Dead"&&cubeCollision[2].tag=="Dead"){
					_attackScript[2].enabled=false;	
					_execute[0]=false;
					_l6Boss1State = L6Boss1State.Shoot2;
				}	
				break;
			}
			case L6Boss1State.Shoot2:{
				if(!_execute[0])
				{
					_execute[0]=true;
					cubeCollision[3].tag = "Enemy";
					cubeCollision[4].tag = "Enemy";
					_attackScript[3].enabled=true;
					_attackScript[4].enabled=true;
					// Attack 5 keeps running after this stage and is only disabled when part 0
					// dies.
					_attackScript[5].enabled=true;
					
					ParticleEruption.particleEmitter.emit=true;
				}
				
				if(cubeCollision[3].tag=="Dead")
				{
					_attackScript[3].enabled=false;
				}
				if(cubeCollision[4].tag=="Dead")
				{
					_attackScript[4].enabled=false;
				}
				if(cubeCollision[3].tag=="Dead"&&cubeCollision[4].tag=="Dead"){
					_execute[0]=false;
					_l6Boss1State = L6Boss1State.Shoot3;
				}
				break;
			}
			case L6Boss1State.Shoot3:{
				if(!_execute[0])
				{
					_execute[0]=true;
					cubeCollision[0].tag = "Enemy";
					_attackScript[6].enabled=true;
				}
				
				if(cubeCollision[0].tag=="Dead"){
					_attackScript[6].enabled=false;
					_attackScript[5].enabled=false;
					ParticleEruption.particleEmitter.emit=false;
					
					_execute[0] = false;
					
					_l6Boss1State = L6Boss1State.Dead;
				}
				break;
			}
			case L6Boss1State.Dead:{
				if(!_execute[0]){
					_execute[0]=true;
					// Returns to -10 so the wreck moves away toward -z.
					_currentSpeed=-10;
					Dead();
				}
				break;		
			}
			default:{
				break;
			}
		}
	}
	
	IEnumerator explodeParticlesInstan() {  
		InvokeRepeating("explodeParticlesInstan1",0.1f,0.05f);
		yield return new WaitForSeconds(2.5f);  
		CancelInvoke("explodeParticlesInstan1");
    }
	
	void explodeParticlesInstan1()
    { 
		 Instantiate(Master.exploed, _thisTransform.position+new Vector3(Random.Range(-10f, 10f),Random.Range(0f, 30f),Random.Range(0f, 15f)), _thisTransform.rotation);
    }
	
	
	void  Dead (){
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd();
		StartCoroutine("explodeParticlesInstan");
		brokenBody[0].renderer.material.mainTexture = brokenTex;
		brokenBody[1].renderer.material.mainTexture = brokenTex;
		Vector3 awardPos = Attack.CountTarget(_thisTransform.position,true);
		for(var i=0;i<awardPrefab.Length;i++)
		{
			Instantiate(awardPrefab[i],awardPos+new Vector3(Random.Range(-4f,4f),0,Random.Range(-4f,4f)),awardPrefab[i].rotation);
		}
		GameObject.FindWithTag("Manager").SendMessage("LevelOver");
	}
	
	void  OnTriggerEnter ( Collider other  ){
		if(other.gameObject.tag == "Trigger"){
			enabled = true;
		}
	}
}
