/*
 * Drives a multi-stage boss. It waits for the cyclic terrain to start moving, then rises into view
 * and slows to a crawl. It then activates three groups of hit parts in turn and moves to the next
 * group once every part in the current one is tagged "Dead". Each stage uses _execute[0] as a
 * once-only setup flag: it is set on first entry to turn the group's parts into "Enemy" targets
 * and enable their Attack, and cleared on leaving so the next stage runs its own setup. After the
 * last group it plays the death sequence, spawns awards and sends LevelOver to the Manager, all
 * only while Master.gameState is Running.
 */
using UnityEngine;
using System.Collections;

public class L5Boss3 : MonoBehaviour {
	
	private Animation _anima;
	
	/// <summary>
	/// Hit parts in stage order, indices 0–2, 3–7 and 8–9, so at least ten are needed; a destroyed
	/// entry is set to null.
	/// </summary>
	public Transform[] cubeCollision;
	
	public Transform[] brokenBody;
	public Texture brokenTex;
	
	public Transform[] ParticleEruption;
	
	public Transform[] SmokingParticles;
	
	public Transform[] awardPrefab;
	
	private float _time;
	
	public Transform CyclicTerrain;
	
	private int enemyNum;
	private enum L5Boss3State{Static,Move,Shoot1,Shoot2,Shoot3,Dead};
	private L5Boss3State _l5Boss3State;
	
	/// <summary>
	/// Parallel to cubeCollision: entry i is the Attack on part i, kept after the part is nulled so
	/// it can still be disabled.
	/// </summary>
	private Attack[] _attackScript;

	private CyclicTerrainMove _terrainMoveScript;
	private Transform _thisTransform;
	private float _timeTemp;
	
	/// <summary>
	/// Speed along world +z in units per second; a negative value moves the boss toward -z.
	/// </summary>
	private float _currentSpeed = 33;
	
	private bool[] _execute = new bool[1];
	
	void  Start (){
		_thisTransform = transform;
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();
		
		_anima = _thisTransform.GetComponent<Animation>();
		
		_attackScript = new Attack[cubeCollision.Length];
		
		for(var i = 0; i < cubeCollision.Length; i++){
			_attackScript[i] = cubeCollision[i].GetComponent<Attack>();
		}
		_terrainMoveScript = CyclicTerrain.GetComponent<CyclicTerrainMove>();
	}
	
	void  Update (){
		GameState gs=Master.gameState;
		if(gs!=GameState.Running)
		{
			return;
		}
		
		// Moves every frame except in Static, including after death, when the speed is negative.
		if(_l5Boss3State!=L5Boss3State.Static){
			_thisTransform.Translate(Vector3.forward*_currentSpeed*Time.deltaTime,Space.World);
		}
		
		switch(_l5Boss3State){
			case L5Boss3State.Static:{
				if(_terrainMoveScript.startMove){
					for(var i = 0; i < SmokingParticles.Length; i++){
						SmokingParticles[i].particleEmitter.emit = true;
					}
					_l5Boss3State = L5Boss3State.Move;
					// Drops the boss to y = -42 as it starts moving.
					_thisTransform.position = new Vector3(_thisTransform.position.x,-42,_thisTransform.position.z);
				}
				break;
			}
			case L5Boss3State.Move:{
				// Brakes only once the boss is at or above 60% of screen height minus 75 pixels,
				// e.g. 573 on a 1080-pixel screen.
				if(Camera.main.WorldToScreenPoint(_thisTransform.position).y >= Screen.height*0.6f-75){
					// Eases toward 3 each frame: from 33 with deltaTime 0.02 it becomes 33 + (3 −
					// 33) × 0.02 = 32.4; at 3.3 or below it snaps to 3 and shooting begins.
					_currentSpeed = Mathf.Lerp(_currentSpeed,3,Time.deltaTime);
					_terrainMoveScript.maxSpeed = _terrainMoveScript.speed;
					if(_currentSpeed<=3.3f){
						_currentSpeed=3;
						_l5Boss3State= L5Boss3State.Shoot1;
					}
				}
				break;
			}
			case L5Boss3State.Shoot1:{
				if(!_execute[0]){
					_execute[0]=true;
					_anima.Play("idle");
					for(var i = 0;i< 3;i++)
					{
						cubeCollision[i].tag = "Enemy";
						_attackScript[i].enabled=true;
						enemyNum=3;
					}
				}else{
					for(var i = 0;i< 3;i++)
					{
						// The null check stops a part that was already counted from lowering
						// enemyNum again.
						if(cubeCollision[i] != null && cubeCollision[i].tag=="Dead"){
							enemyNum--;
							cubeCollision[i]=null;
							_attackScript[i].enabled=false;
						}
					}
					if(enemyNum == 0){
						_execute[0] = false;
						_l5Boss3State=L5Boss3State.Shoot2;
					}
				}
				break;
			}
			case L5Boss3State.Shoot2:{
				if(!_execute[0]){
					_execute[0]=true;
					for(var i = 3;i< 8;i++)
					{
						cubeCollision[i].tag = "Enemy";
						_attackScript[i].enabled=true;
						ParticleEruption[0].particleEmitter.emit=true;
						ParticleEruption[1].particleEmitter.emit=true;
						ParticleEruption[2].particleEmitter.emit=true;
						enemyNum=5;
					}
				}else{
					for(var i = 3;i< 8;i++)
					{
						if(cubeCollision[i] != null && cubeCollision[i].tag=="Dead"){
							enemyNum--;
							cubeCollision[i]=null;
							_attackScript[i].enabled=false;
						}
					}
					// Eruption particles stop as soon as part 3 is gone, even while other parts of
					// this group remain.
					if(cubeCollision[3] == null){
						ParticleEruption[0].particleEmitter.emit=false;
						ParticleEruption[1].particleEmitter.emit=false;
						ParticleEruption[2].particleEmitter.emit=false;
					}
					if(enemyNum == 0){
						_execute[0] = false;
						
						_l5Boss3State=L5Boss3State.Shoot3;
					}
				}
				break;
			}
			case L5Boss3State.Shoot3:{
				if(!_execute[0]){
					_execute[0]=true;
					for(var i = 8;i< 10;i++)
					{
						cubeCollision[i].tag = "Enemy";
						_attackScript[i].enabled=true;
						enemyNum=2;
					}
				}else{
					for(var i = 8;i< 10;i++)
					{
						if(cubeCollision[i] != null&&cubeCollision[i].tag=="Dead"){
							enemyNum--;
							cubeCollision[i]=null;
							_attackScript[i].enabled=false;
						}
					}
					
					if(enemyNum == 0){
						_execute[0] = false;
						_l5Boss3State=L5Boss3State.Dead;
					}
				}
				break;
			}
			case L5Boss3State.Dead:{
				if(!_execute[0]){
					_execute[0]=true;
					// Reverses at the terrain speed copied into maxSpeed during Move, so the wreck
					// falls back.
					_currentSpeed = -_terrainMoveScript.maxSpeed;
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
		// First spawn after 0.1 s, then every 0.05 s until cancelled at 2.5 s, about 49
		// explosions.
		InvokeRepeating("explodeParticlesInstan1",0.1f,0.05f);
		yield return new WaitForSeconds(2.5f);  
		CancelInvoke("explodeParticlesInstan1");
    }
	
	void explodeParticlesInstan1()
    { 
		 // Scatters each explosion up to 10 units either side on x, 0–30 up and 0–15 along z from
		 // the boss.
		 Instantiate(Master.exploed, _thisTransform.position+new Vector3(Random.Range(-10f, 10f),Random.Range(0f, 30f),Random.Range(0f, 15f)), _thisTransform.rotation);
    }
	
	
	void  Dead (){
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd();
		StartCoroutine("explodeParticlesInstan");
		brokenBody[0].renderer.material.mainTexture = brokenTex;
		// Awards land within ±4 units on x and z around the point Attack.CountTarget returns.
		Vector3 awardPos = Attack.CountTarget(_thisTransform.position,true);
		for(var i=0;i<awardPrefab.Length;i++)
		{
			Instantiate(awardPrefab[i],awardPos+new Vector3(Random.Range(-4f,4f),0,Random.Range(-4f,4f)),awardPrefab[i].rotation);
		}
		GameObject.FindWithTag("Manager").SendMessage("LevelOver");
	}
	
	void  OnTriggerEnter ( Collider other  ){
		// Re-enables this component when it enters a collider tagged "Trigger".
		if(other.gameObject.tag == "Trigger"){
			enabled = true;
		}
	}
}
