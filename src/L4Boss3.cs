/*
 * Runs a staged boss fight in which each phase arms a group of collision cubes by tagging them
 * "Enemy" and enabling the Attack at the same index, then waits until every cube in the group is
 * tagged "Dead". While not Static, Update eases the current speed toward a target speed, moves the
 * boss along its forward axis, and disables the attacks of dead cubes. Static lowers the control
 * transform until it reaches height 65; then Shoot1 to Shoot5 run in order, using _time and the
 * _execute flags as per-phase timers and latches that are cleared before the next phase. After the
 * last group dies, the boss speeds off, spawns explosions, and once control rises past 95 it
 * reports level over and drops awards.
 */
using System.Collections;
using UnityEngine;

public class L4Boss3 : MonoBehaviour
{
	private enum L4Boss3State
	{
		Static,
		Move,
		Shoot1,
		Shoot2,
		Shoot3,
		Shoot4,
		Shoot5,
		Dead
	}

	public Transform[] plane;
	public Transform[] cubeCollision;
	public Transform[] awardPrefab;
	public GameObject explodeParticles;
	public GameObject explodeSoundEffect;

	private float _speed;
	private float _currentSpeed;
	
	/// <summary>
	/// Filled in Start from the first four entries of plane; Shoot3 enables them in pairs.
	/// </summary>
	private level04_03plane[] planeScript = new level04_03plane[4];
	private L4Boss3State _l4Boss3State;
	/// <summary>
	/// Per-phase latches: index 1 marks that the phase's wait is over, 0 that its cube group is
	/// armed, and 2 and 3 the two plane waves in Shoot3.
	/// </summary>
	private bool[] _execute = new bool[4];
	
	/// <summary>
	/// Index i is paired with cubeCollision[i], so both arrays need at least 27 matching entries
	/// for the loop below.
	/// </summary>
	private Attack[] _attackScript;

	public Transform control;
	float controlH;
	
	private float _time;
	
	private Transform _thisTransform;
	
	// Use this for initialization
	void Start ()
	{
		_thisTransform = transform;
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();
		_attackScript = _thisTransform.GetComponents<Attack>();
		for(int i = 0 ; i < 4 ; i ++)
		{
			planeScript[i] = plane[i].GetComponent<level04_03plane>();
		}
		if(control == null)
			control = GameObject.FindWithTag("Control").transform;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Master.gameState != GameState.Running) { return; }
		if (_l4Boss3State != L4Boss3State.Static)
		{
			// This is an exponential approach: at 60 fps each frame closes about 0.5% of the gap,
			// so the jump to -20 makes the boss back off gradually.
			_currentSpeed = Mathf.Lerp (_currentSpeed, _speed, Time.deltaTime * 0.3f);
			_thisTransform.Translate (Vector3.forward * Time.deltaTime * _currentSpeed);
			
			// Dead Attack
			for (int i = 0; i < 27; i ++)
			{
				if (cubeCollision [i].tag == "Dead")
				{
					_attackScript [i].enabled = false;
				}
			}
		}
		switch (_l4Boss3State)
		{
		case L4Boss3State.Static:
			control.position = new Vector3 (control.position.x, Mathf.Lerp (control.position.y, 60, Time.deltaTime * 0.3f), 
			                                control.position.z);
			// The Lerp only approaches 60, so the check uses 65 to make sure the switch happens in
			// finite time.
			if (control.position.y <= 65)
			{
				_speed = -20;
				_l4Boss3State = L4Boss3State.Shoot1;
			}
			break;
		case L4Boss3State.Shoot1:
			if (!_execute [1])
			{
				_time += Time.deltaTime;
				// The speed turns forward at 3 after 4 s, and the group is armed once 10 s have
				// passed.
				if (_time >= 4)
				{
					_speed = 3;					
					if (_time > 10)
					{
						_time = 0;
						_execute [1] = true;
					}
				}
			}
			else if (!_execute [0])
			{
				_execute [0] = true;
				cubeCollision [0].tag = "Enemy";
				cubeCollision [1].tag = "Enemy";
				_attackScript [0].enabled = true;
				_attackScript [1].enabled = true;
			}
			else if (cubeCollision [0].tag == "Dead" && cubeCollision [1].tag == "Dead")
			{
				_execute [0] = false;
				_execute [1] = false;
				_speed = -5;
				_l4Boss3State = L4Boss3State.Shoot2;
			}
			break;
		case L4Boss3State.Shoot2:
			if (!_execute [1])
			{
				_time += Time.deltaTime;
				if (_time >= 5)
				{
					_time = 0;
					_speed = 3;
					_execute[1] = true;
				}
			}
			else if (!_execute [0])
			{
				_execute [0] = true;
				for (int i = 2; i < 12; i++)
				{
					cubeCollision [i].tag = "Enemy";
					_attackScript [i].enabled = true;
				}
			}
			else
			{
				for (int i = 2; i < 12; i++)
				{
					if (cubeCollision [i].tag == "Enemy")
					{
						// This return leaves Update while any cube in the group is still live, so
						// the phase stays put.
						return;
					}
				}
				_speed = -5;
				_execute [0] = false;
				_execute [1] = false;
				_l4Boss3State = L4Boss3State.Shoot3;
			}
			break;
		case L4Boss3State.Shoot3:
			if (!_execute [1])
			{
				_time += Time.deltaTime;
				if (_time >= 5)
				{
					_time = 0;
					_speed = 3;
					_execute[1] = true;
				}
			}
			else if (!_execute [0])
			{
				_execute [0] = true;
				for (int i = 13; i < 17; i++)
				{
					cubeCollision [i].tag = "Enemy";
					_attackScript [i].enabled = true;
				}
			}
			else
			{
				// _time was zeroed when the wait ended, so it now counts time since arming. Planes
				// 0 and 1 start after 3 s and planes 2 and 3 after 8 s. If the cubes die first,
				// the later planes are never enabled.
				_time += Time.deltaTime;
				if (_time > 3 && !_execute [2])
				{
					_execute [2] = true;
					planeScript [0].enabled = true;
					planeScript [1].enabled = true;
				}
				if (_time > 8 && !_execute [3])
				{
					_execute [3] = true;
					planeScript [2].enabled = true;
					planeScript [3].enabled = true;
				}
				for (int i = 13; i < 17; i++)
				{
					if (cubeCollision [i].tag == "Enemy")
					{
						return;
					}
				}
				_speed = -5;
				_execute [0] = false;
				_execute [1] = false;
				_execute [2] = false;
				_execute [3] = false;
				_time = 0;
				_l4Boss3State = L4Boss3State.Shoot4;
			}
			break;
		case L4Boss3State.Shoot4:
			if (!_execute [1])
			{
				_time += Time.deltaTime;
				if (_time >= 2)
				{
					_time = 0;
					_speed = 3;
					_execute[1] = true;
				}
			}
			else if (!_execute [0])
			{
				_execute [0] = true;
				for (int i = 17; i < 21; i++)
				{
					cubeCollision [i].tag = "Enemy";
					_attackScript [i].enabled = true;
				}
			}
			else
			{
				for (int i = 17; i < 21; i++)
				{
					if (cubeCollision [i].tag == "Enemy")
					{
						return;
					}
				}
				// _speed is left at 3. Shoot5 arms its group on its first frame, with no wait.
				_execute [0] = false;
				_execute [1] = false;
				_l4Boss3State = L4Boss3State.Shoot5;
			}
			break;
		case L4Boss3State.Shoot5:
			if (!_execute [0])
			{
				_execute [0] = true;
				for (int i = 21; i < 27; i++)
				{
					cubeCollision [i].tag = "Enemy";
					_attackScript [i].enabled = true;
				}
			}
			else
			{
				for (int i = 21; i < 27; i++)
				{
					if (cubeCollision [i].tag == "Enemy")
					{
						
						return;
					}
				}
				_speed = 8;
				_execute [0] = false;
				_l4Boss3State = L4Boss3State.Dead;
				StartCoroutine("explodeParticlesInstan");
			}
			break;
		case L4Boss3State.Dead:
			// Speed eases from 8 toward 25 while control rises toward 100. _execute[0], cleared on
			// leaving Shoot5, makes LevelOver and Dead fire only once.
			_speed = Mathf.Lerp (_speed, 25, Time.deltaTime * 1.5f);
			control.position = new Vector3 (control.position.x, Mathf.Lerp (control.position.y, 100, Time.deltaTime * 0.2f), 
			                                control.position.z);
			if (control.position.y > 95 && !_execute [0])
			{
				_execute [0] = true;
				GameObject.FindWithTag("Manager").SendMessage("LevelOver");
				Dead();
			}
			break;
		}
		
		
		
	}

	private IEnumerator explodeParticlesInstan()
	{
		// Spawns one explosion every 0.05 s, starting after 0.1 s, for 2.5 s, which gives roughly
		// fifty bursts.
		InvokeRepeating("explodeParticlesInstan1",0.1f,0.05f);
		yield return new WaitForSeconds(2.5f);
		CancelInvoke("explodeParticlesInstan1");
	}

	private void explodeParticlesInstan1()
	{
		// The offset is random inside a box of ±10 on x, 0 to 30 on y and 0 to 15 on z.
		Instantiate(Master.exploed,_thisTransform.position+new Vector3(Random.Range(-10f,10f)
			,Random.Range(0f,30f),Random.Range(0f,15f)),_thisTransform.rotation);
	}
	
	void Dead ()
	{
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd();
		// The award spot comes from a point 100 units back along world z, and each award is
		// scattered ±4 on x and z.
		Vector3 awardPos = Attack.CountTarget(_thisTransform.position-new Vector3(0,0,100),true);
		for (int i = 0; i < awardPrefab.Length; i ++)
		{	
			Instantiate(awardPrefab[i],awardPos + new Vector3(Random.Range(-4f,4f),0,Random.Range(-4f,4f)),awardPrefab[i].rotation);
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Trigger")
		{
			// Entering a collider tagged "Trigger" turns this component back on.
			enabled = true;
		}

	}
}
