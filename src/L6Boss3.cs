/*
 * Runs a staged boss fight as a state machine in Update. Each Shoot stage waits a few seconds,
 * then arms a fixed slice of cubeCollision by tagging it Enemy and, in most stages, enabling its
 * Attack. It then waits until every armed part is retagged Dead before destroying body pieces,
 * playing the next idle animation and moving on. During Shoot4 and Shoot5, tanks under tankObj are
 * activated one at a time, and after the last part dies the Dead state drops awards, clears the
 * beams, shows explosions and ends the level.
 */
using UnityEngine;

public class L6Boss3 : MonoBehaviour {

	enum L6Boss3State

	{

		Init,
		Move,
		Shoot1,
		Shoot2,
		Shoot3,
		Shoot4,
		Shoot5,
		Dead

	}

	public  Transform tankObj;
	public Transform [] cubeCollision;
	public GameObject [] destroyBody; 
	public GameObject  explodeParticles; 
	public GameObject explodeSoundEffect; 
	public Transform bossPos; 
	public Transform [] awardPrefab; 
	public GameObject [] cube; 


	/// <summary>
	/// _execute[0] splits each stage into its waiting and watching halves; _execute[1] marks that
	/// the current tank has been activated.
	/// </summary>
	bool [] _execute = new bool[4];

	Transform[] tank;

 	Transform control;

	int tankObjIndex=0;

	int turn=1;

	L6Boss3State _l6Boss3State;

	float _time,_time1;

	int enemyNum=0;

	Attack[] _attackScript;

	Animation _anima;
	Transform _thisTransform;




	// Use this for initialization
	private void Start () {

		_thisTransform = transform; 

		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin(); 

		_anima=GetComponent<Animation>();

		// Attack components line up with cubeCollision by index, and the stages address indexes 0
		// to 11, so both arrays need at least 12 entries.
		_attackScript=new Attack[cubeCollision.Length];

		for( int i=0;i<cubeCollision.Length;i++)
		{
			_attackScript[i]=cubeCollision[i].GetComponent<Attack>();
		}
		
		control=GameObject.FindWithTag("Control").transform;

		control.GetComponent<Control>().ForwardSpeed=0;

		tank=new Transform[tankObj.GetChildCount()];

		for(int i=0;i<tank.Length;i++)
		{
			tank[i]=tankObj.GetChild(i);
		}
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Master.gameState != GameState.Running) return; 


		// The next tank is activated only once the current one has been destroyed and its
		// reference compares equal to null. After the last tank, no more are activated.
		if(_l6Boss3State==L6Boss3State.Shoot4||_l6Boss3State==L6Boss3State.Shoot5)
		{
			if(!_execute[1]&&tankObjIndex<tank.Length)
			{
				_execute[1]=true;
				
				tank[tankObjIndex].gameObject.SetActiveRecursively(true);	
			}
			
			if(tankObjIndex<tank.Length&&tank[tankObjIndex]==null)
			{
				tankObjIndex++;
				_execute[1]=false;
			}
		}

		switch(_l6Boss3State)
		{
		case L6Boss3State.Init:
			
			_l6Boss3State=L6Boss3State.Shoot1;
			_anima.Play("idle");
			break;
	
		case L6Boss3State.Shoot1:
			if(!_execute[0])
			{
				_time+=Time.deltaTime;
				
				if(_time>=2)
				{
					_execute[0]=true;

					// enemyNum is set to the slice size (4 here) and counted down once for each
					// part seen tagged Dead. That part's reference is then nulled so it is never
					// counted twice.
					for(int i=0;i<4;i++)
					{
						cubeCollision[i].tag="Enemy";
						_attackScript[i].enabled=true;
						enemyNum=4;
					}
				}
				
			}
			else
			{
				for(int i=0;i<4;i++)
				{
					if(cubeCollision[i]!=null&&cubeCollision[i].tag=="Dead")
					{
						enemyNum--;

						cubeCollision[i]=null;
						_attackScript[i].enabled=false;
					}
				

				}
				
				if(enemyNum==0)
				{
					_execute[0]=false;
					_time=0;
					_l6Boss3State=L6Boss3State.Shoot2;
					_anima.Play("idle0");
				
				}
			}
			break;
		case L6Boss3State.Shoot2:

				if(!_execute[0])
				{
				
				_time+=Time.deltaTime;
				
				if(_time>=2)
				{
					_execute[0]=true;
					
							for(int i=4;i<6;i++)
								{
									cubeCollision[i].tag="Enemy";
									_attackScript[i].enabled=true;
									enemyNum=2;
								}
				}
				
			}
			else
			{
				for(int i=4;i<6;i++)
				{
					if(cubeCollision[i]!=null&&cubeCollision[i].tag=="Dead")
					{
						enemyNum--;
						
						cubeCollision[i]=null;
						_attackScript[i].enabled=false;
					}
					
					
				}
				
				if(enemyNum==0)
				{
					_execute[0]=false;
					_time=0;
					Destroy(destroyBody[0]);
					_l6Boss3State=L6Boss3State.Shoot3;
					_anima.Play("idle1");
					
				}
			}
				break;

		case L6Boss3State.Shoot3:
			
			if(!_execute[0])
			{
				
				_time+=Time.deltaTime;
				
				if(_time>=2)
				{
					_execute[0]=true;
					
					for(int i=6;i<9;i++)
					{
						cubeCollision[i].tag="Enemy";
						_attackScript[i].enabled=true;
						enemyNum=3;
					}
				}
				
			}
			else
			{
				for(int i=6;i<9;i++)
				{
					if(cubeCollision[i]!=null&&cubeCollision[i].tag=="Dead")
					{
						enemyNum--;
						cubeCollision[i]=null;
						_attackScript[i].enabled=false;
					}
					
					
				}

					// When one of the three is left, the object at index 8 is moved to the Enemy
					// layer.
					if(enemyNum==1)
					{


					cubeCollision[8].gameObject.layer=LayerMask.NameToLayer("Enemy");
					
				}
				
				if(enemyNum==0)
				{
					
					_execute[0]=false;
					_time=0;
					Destroy(destroyBody[1]);
					Destroy(destroyBody[2]);
					_l6Boss3State=L6Boss3State.Shoot4;
					_anima.Play("idle2");
				}
			}
			break;
			
		case L6Boss3State.Shoot4:
			if(!_execute[0])
			{
				_time+=Time.deltaTime;
				
				// This stage waits 4 s, turns on every cube's beam, and arms only index 9, without
				// enabling an Attack for it.
				if(_time>=4)
				{
				for( int i=0;i<cube.Length;i++)
						{
						cube[i].GetComponent<lineLinghting>().enabled = true;
						}
					
					_execute[0]=true;
					
					for(int i=9;i<10;i++)
					{
					
						cubeCollision[i].tag="Enemy";
						enemyNum=1;
					}
				}
				
			}
			else
			{
				for(int i=9;i<10;i++)
				{
					if(cubeCollision[i]!=null&&cubeCollision[i].tag=="Dead")
					{
						enemyNum--;

						cubeCollision[i]=null;
					}
					
					
				}
				
				if(enemyNum==0)
				{
					_execute[0]=false;
					_time=0;
					_l6Boss3State=L6Boss3State.Shoot5;
					_anima.Play("idle3");
				}
			}
			break;
		case L6Boss3State.Shoot5:
			if(!_execute[0])
			{
				
				_time+=Time.deltaTime;
				
				if(_time >= 2)
				{
					_execute[0]=true;
					_time = 0;

					// The part at index 10 is armed, and until it dies the attacks at 10 and 11
					// take turns.
					cubeCollision[10].tag="Enemy";
					
				}
				
			}
			else
			{
				if(cubeCollision[10] != null)

				{

				if(cubeCollision[10].tag=="Dead")
				{
					_execute[0]=false;
					_time=0;
					_l6Boss3State=L6Boss3State.Dead;
					cubeCollision[10]=null;
					_attackScript[10].enabled=false;

					_attackScript[11].enabled=false;
				}
				else
				{
					switch(turn)
					{
					// Each attack stays on for more than 1 s and until its first _stopCoroutine
					// flag is false, then hands over to the other.
					case 1:
						_attackScript[10].enabled=true;
						_time+=Time.deltaTime;
						if(_time >1 && !_attackScript[10]._stopCoroutine[0])
						{
							_time = 0;
							_attackScript[10].enabled=false;
							turn=2;
						}
						break;

					case 2:
						_attackScript[11].enabled=true;
						_time+=Time.deltaTime;
						if(_time >1 && !_attackScript[11]._stopCoroutine[0])
						{
							_attackScript[11].enabled=false;
							_time=0;
							turn=1;


						}
						break;
					}
				}
				}
			}

			break;
		case L6Boss3State.Dead:

			if(!_execute[0])
			{
				_execute[0]=true;

			// Assumes the Linghting-tagged objects match cube one for one, since the i-th found
			// object is destroyed for each cube.
			for( int i=0;i<cube.Length;i++)
							{
							cube[i].GetComponent<lineLinghting>().enabled = false;

  						Destroy   (GameObject.FindGameObjectsWithTag("Linghting")[i]);
							}


				Dead();

				Instantiate(explodeSoundEffect, _thisTransform.position, _thisTransform.rotation);
			}

			
			// _time was reset on entering Dead, so explosions spawn every frame for 5 s, scattered
			// ±200 in x and ±100 in y around bossPos. After that, LevelOver is sent and this
			// component disables itself.
			_time+=Time.deltaTime;
			
			if(_time>=5)
			{
				GameObject.FindWithTag("Manager").SendMessage("LevelOver");
			
				enabled=false;
			}
			else
			{
				Instantiate(explodeParticles, bossPos.position+new Vector3(Random.Range(-200f, 200f), Random.Range(-100f, 100f), 0), Quaternion.identity);

			}
			break;


		}
		
	}
	/// <summary>
	/// Ends the boss music and scatters each award prefab up to 4 units in x and z around the point
	/// Attack.CountTarget returns for bossPos.
	/// </summary>
	void Dead()
	{
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd(); 

		Vector3 targetPostion = Attack.CountTarget(bossPos.position,true); 
        
		for( int i=0;i<awardPrefab.Length;i++)
		{
			Instantiate(awardPrefab[i], targetPostion + new Vector3(Random.Range(-4f, 4f), 0, Random.Range(-4f, 4f)), awardPrefab[i].rotation); 
		}

	}
	/// <summary>
	/// Entering a collider tagged Trigger switches this component back on.
	/// </summary>
	void OnTriggerEnter(Collider other) 
	{

		if(other.gameObject.tag=="Trigger")
		{
		
			enabled=true;
		}

	}
}
