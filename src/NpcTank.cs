/*
 * Runs one enemy tank as a state machine driven by Update. A spawner calls SetVariable right after
 * Instantiate, before Start runs. In Init, the tank waits _startActivity seconds, then Move
 * switches it to Shoot. In Shoot, the tank drives along its path while CheckOnePos, every half
 * second, tunes its speed, tags it Enemy and schedules the attack once it is on screen.
 * ApplyDamage leads to Dead, which explodes, scores, drops awards and fades the tank out. Down,
 * set from outside, makes the tank fall while shrinking.
 */
using UnityEngine;

public class NpcTank : MonoBehaviour {
	
   public enum TankState
   {
       Init,
       Shoot,
       OutScreen,
       Dead,
       Down
   }
   
   public Transform[] path;
   public float moveSpeed = 3f;
   public float screenOutSpeed = 10f;
   public float screenInSpeed = 5f;
   public bool destroy = true;
   public int maxBlood = 30;
   private Vector3[] _tankPath;
   
   public int scores = 10;
   private int _index;
   private int _pathLength;
   private float _destroyWaitTime = 1;
   private Quaternion _targetRotation;
   private Transform _pathPos;
   public Transform ruinsPrefab;
   public GameObject explodePrefab;
   public Transform smokingParticle;
   public Transform[] brokenBody;
   public GameObject explodeSoundEffect;
   public bool isEnemy = true;
   public bool BossEnemy = false;

   
   public bool _isAttack;
   private bool _isMove;
   private GameObject _award;
   public  TankState _tankState;
   private float _startActivity;
   private float _alpha = 1;
   private float scale = 1;
   private Transform _thisTransform;
   private MaterialFlash flash;
   private Attack attackScript;
   private EnemyProjection shadow;
   public  float _shootWaitTime;
   private int awardNum;
   private float DropTime;
   private bool CancelShoot;
   private bool _execute;
	// Use this for initialization
	void Start () {
		_thisTransform = transform;
		attackScript = _thisTransform.GetComponent<Attack>();
		flash = _thisTransform.GetComponent<MaterialFlash>();
		
		// An inspector path replaces any path that SetVariable gave, because Start runs after it.
		if (path.Length > 0)
		{
			_pathLength = path.Length;
		    _tankPath = new Vector3[_pathLength];
		    for (int i = 0; i < _pathLength; i++) 
		    {
		    	_tankPath[i] = path[i].position;
		    }
		    
			_isMove = true;
		}
		
		// Health is scaled after the spawner set it: 50 with a facilityValue of 1.5 becomes 75.
		maxBlood = (int)(Master.facilityValue * maxBlood);
		
		shadow = gameObject.AddComponent<EnemyProjection>();
		shadow.Init(_thisTransform, _thisTransform.localScale / 3);
	}
	
	void ApplyDamage(int damage)
	{
		 // A tank that is already dead or falling takes no more hits.
		 if(_tankState == TankState.Dead || _tankState == TankState.Down)
		 	return;
		 maxBlood -= damage;
		 flash.Flash();
		
		if(maxBlood <= 0)
		{
			// Update carries out the rest of the death on its next run.
			flash.StopCoroutine("FlashChange");
			Instantiate(explodeSoundEffect, _thisTransform.position, Quaternion.identity);
			_tankState = TankState.Dead;
		}
	}
	
	void Update () {
		if (Master.gameState != GameState.Running)
			return;
		
		switch(_tankState)
	 	{
	   		case TankState.Init:
	   			// Update is switched off while Move waits; Move switches it back on.
	   			Invoke("Move",_startActivity);
	   			enabled = false;
	   			break;
	   		
	   		case TankState.Shoot:
	   		 	if(_isMove)
	   		 	{
	   		 		TankMove();
      		 	}
	   		 	break;
	   		
	   		case TankState.Dead:
					// Only a tank tagged Enemy gets the death handling, and retagging it Dead
					// makes that handling run once.
					if(_thisTransform.tag == "Enemy")
					{
						_thisTransform.tag = "Dead";
						TankDead();
						// The fade starts after 1 s and steps every 0.05 s.
						InvokeRepeating("DestroyTank", _destroyWaitTime, 0.05f);
						CancelInvoke("CheckOnePos");
						attackScript.enabled = false;
						if(isEnemy)
						{
							PlaneMaster.AddScores(scores);
							UIManager.AddDestroyCount();
						}
					}
	   		 	enabled = false;
	   		 	break;

		   // Scores and counts are added here whatever isEnemy is, and TankCrash then runs every
		   // frame.
		   case TankState.Down:
			   if(_thisTransform.tag == "Enemy")
			   {
					_thisTransform.tag = "Dead";		
					attackScript.enabled = false;
					PlaneMaster.AddScores(scores);
					UIManager.AddDestroyCount();
					// The last broken body part is hidden here; TankDead instead darkens every
					// part except that one.
					brokenBody[brokenBody.Length-1].renderer.enabled = false;
				}
				TankCrash();
				break;
		}
	}
	
	void TankCrash()
	{
		DropTime += Time.deltaTime;
		// Fall speed grows with time: 3 units/s at first, 13 after one second and 18 after 1.5 s.
		_thisTransform.Translate(Vector3.down * Time.deltaTime*(10*DropTime+3),Space.World);
		_thisTransform.Rotate(-Vector3.left * Time.deltaTime*40);
		if(DropTime<=1.5f)
		{
			// For the first 1.5 s the factor drops a little each frame and is multiplied into the
			// current scale, so the shrink compounds.
			scale -= Time.deltaTime*0.01f;
			_thisTransform.localScale = new Vector3(_thisTransform.localScale.x * scale, _thisTransform.localScale.y * scale, _thisTransform.localScale.z * scale );
		}
	}
	
	void DestroyTank()
	{
		// Each call lowers alpha by 0.03, so about 34 calls, roughly 1.7 s at 0.05 s apart, fade
		// the tank out. The loop below still runs on the call that destroys it, because Destroy
		// takes effect at the end of the frame.
		_alpha -= 0.03f;
		if(_alpha <= 0)
		{
			Destroy(gameObject);
		}
		
		for (int i = 0; i < brokenBody.Length; i++) 
		{	
			brokenBody[i].renderer.material.shader = Shader.Find("Transparent/VertexLit");
			brokenBody[i].renderer.material.SetColor("_Color", new Color(0.3f, 0.3f, 0.3f, _alpha));
		}
		if (smokingParticle != null)
		{
			smokingParticle.particleEmitter.emit = false;
		}
	}
	
	void Move()
	{
		_tankState = TankState.Shoot;
		InvokeRepeating("CheckOnePos", 0, 0.5f);
		enabled = true;
	}
	
	void Shoot()
	{
		// A tank that has started falling or died since the shot was queued holds its fire.
		if(enabled == true && _tankState == TankState.Shoot)
		{
			attackScript.enabled = true;
		}
		
	}
	
	void TankMove()
	{
			if(_pathLength > _index)
			{
				_targetRotation = Quaternion.LookRotation(_tankPath[_index] - _thisTransform.position);
				// A waypoint counts as reached within moveSpeed units, so faster tanks switch
				// waypoints earlier.
				if(Vector3.Distance(_thisTransform.position, _tankPath[_index]) <= moveSpeed)
				{
					_index++;
					if(BossEnemy)
					{
					_thisTransform.tag = "Enemy";
					}
				}
				// The tank drives along its own forward axis while its yaw eases toward the
				// waypoint, so it steers rather than turning in place.
				_thisTransform.Translate(Vector3.forward * moveSpeed * Time.deltaTime );
				_thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation,Quaternion.Euler(0, _targetRotation.eulerAngles.y, 0), Time.deltaTime*1.5f);
				
			}
			else if(_pathPos != null)
			{
				_targetRotation = Quaternion.LookRotation(_pathPos.position - _thisTransform.position);
				_thisTransform.Translate(Vector3.forward * moveSpeed * Time.deltaTime );
				_thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation,Quaternion.Euler(0, _targetRotation.eulerAngles.y, 0), Time.deltaTime*5);
			}else
			{
				_isMove = false;
			}
			// Tanks that don't destroy off screen are removed, with their shadow, once their path
			// runs out; a tank with no path points follows its target transform.
			if(_pathLength > 0 && _index >= _pathLength && destroy == false)
			{
				shadow.Destroy();
				Destroy(gameObject);
			}
		
	}
	
	void CheckOnePos()
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(_thisTransform.position);
		
		if(screenPos.x > 0 && screenPos.x < Screen.width && screenPos.y > 0 && screenPos.y < Screen.height)
		{
			// On screen, speed eases toward screenInSpeed at each check; off screen, it jumps to
			// screenOutSpeed.
			moveSpeed = Mathf.Lerp(moveSpeed, screenInSpeed, Time.deltaTime);
			// Tags the tank Enemy and counts it only once, the first time it comes on screen.
			if(isEnemy == true && _execute == false)
			{
				_execute = true;
				_thisTransform.tag = "Enemy";
				UIManager.AddEnemyCount();
			}
			// CancelShoot stops the shot from being rescheduled at every check. It is cleared off
			// screen, so each new stay on screen schedules a shot after _shootWaitTime.
			if(_isAttack && CancelShoot == false)
			{
				CancelShoot = true;
				Invoke("Shoot",_shootWaitTime);
			}
		}
		else
		{
			CancelShoot = false;
			// A shot queued on screen does not fire off it.
			CancelInvoke("Shoot");
			attackScript.enabled = false;
			moveSpeed = screenOutSpeed;
		}
		
		// Removed once it is a full screen height below the bottom edge, and only when destroy is
		// set.
		if(screenPos.y <= -Screen.height && destroy)
		{
			CancelInvoke("CheckOnePos");
			shadow.Destroy();
			Destroy(gameObject);
		}
	}
	
	void TankDead()
	{
		if(explodePrefab)
		{
			Instantiate(explodePrefab, _thisTransform.position, _thisTransform.rotation);
		}
		if (smokingParticle != null)
		{
			smokingParticle.particleEmitter.emit = true;
		}
		// Every part except the last is darkened; the Down state is what hides that last part.
		for(int i = 0; i < brokenBody.Length - 1; i++)
		{
			brokenBody[i].renderer.material.SetColor("_Color", new Color(0.3f, 0.3f, 0.3f, 1));
		}

		if(_award)
		{
			// The integer Random.Range gives offsets of -8 to 7. Infinity mode skips this drop,
			// while AwardMaster still makes its own roll.
			if(!PlaneMaster.isInfinity)
			{
			Instantiate(_award, Attack.CountTarget(_thisTransform.position + 
				new Vector3(Random.Range(-8,8),0,Random.Range(-8,8)), true), Quaternion.identity);
			}
			AwardMaster.self.CreateAward(_thisTransform.position);
		}
		shadow.Destroy();
	}
	
	public void SetVariable(GameObject award, Transform[] tankPathArr, Transform tankPath, float activity, 
	float shootWaitTime = 0, bool isAttack = true, CreateNpcTank createNpcTankScript = null)
	{
	
		_isAttack = isAttack;
		_startActivity = activity;
		_shootWaitTime = shootWaitTime;
		_award = award;
		_pathPos = tankPath;
		// With no path points and no target transform, _isMove stays false and the tank never
		// moves in Shoot.
		_pathLength = tankPathArr.Length;
		
		if(_pathPos != null || _pathLength != 0)
		{
			if(_pathLength != 0)
			{
				_tankPath = new Vector3[_pathLength];
				for (int i = 0; i < _pathLength; i++) 
				{
					_tankPath[i] = tankPathArr[i].position;
				}
			}
			_isMove = true;
		}
		else{
		 _isMove = false;
		}
	}
}
