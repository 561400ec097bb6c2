/*
 * Runs a staged boss fight. Start keeps Update off until CheckPos sees the boss reach the screen,
 * then Move1 glides it into place and Update walks a fixed sequence of stages. Each stage re-tags
 * a set of cubeCollision parts as "Enemy" and enables matching Attack components, and it advances
 * only once those parts carry the "Dead" tag. Parts 7, 8 and 9 report their destruction through
 * _execute flags and fall away via Drop, while Move sways the body during combat. In the last
 * stage the body itself is tagged "Enemy". When ApplyDamage drains maxBlood, Dead pays out rewards
 * and the body tumbles away.
 */
using System.Collections;
using UnityEngine;

public class L4Boss1 : MonoBehaviour
{
	private enum L4Boss1State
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

	public int maxBlood = 2000;

	public Transform[] cubeCollision;

	public GameObject explodeParticles;

	public Transform[] SmokingParticles;

	public GameObject explodeSoundEffect;

	public Transform[] awardPrefab;

	private MaterialFlash flash;

	private L4Boss1State _l4Boss1State;

	/// <summary>
	/// Entry speed for Move1. It is eased from 100 down toward 3 as the boss nears its fighting
	/// position.
	/// </summary>
	private float _currentSpeed = 100f;

	private float _distanceTemp;

	/// <summary>
	/// Roll amplitude in degrees used by Move. Shoot4 raises it to 50.
	/// </summary>
	private int _angle = 10;

	/// <summary>
	/// Horizontal sway amplitude used by Move. Shoot4 raises it to 30.
	/// </summary>
	private int _distance = 15;

	private float _time;

	private float _time1;

	/// <summary>
	/// Stage guards and part flags. Entries [0] and [1] make each stage's setup run once and are
	/// cleared on every stage change. Entries [3], [4] and [5] are set by Update when parts 8, 9
	/// and 7 are destroyed.
	/// </summary>
	private bool[] _execute = new bool[6];

	private Attack[] _attackScript;

	public Transform[] brokenBody;

	public Texture brokenTex;

	private Transform _thisTransform;

	/// <summary>
	/// Per-slot fall timers for Drop, so each falling piece accelerates on its own clock. Slots 0
	/// to 2 belong to parts 8, 9 and 7, and slot 3 to the body.
	/// </summary>
	private float[] DropTime = new float[4];

	private void Start()
	{
		_thisTransform = transform;
		flash = _thisTransform.GetComponent<MaterialFlash>();
		_attackScript = _thisTransform.GetComponents<Attack>();
		// Polls every 0.5 s because Update is switched off on the next line, and only CheckPos
		// turns it back on.
		InvokeRepeating("CheckPos", 0f, 0.5f);
		enabled = false;
		// Health is scaled by InfinitLevelNpcCreate.GetBloodScale and rounded up, e.g. 2000 × 1.25
		// gives 2500.
		maxBlood = Mathf.CeilToInt(maxBlood * InfinitLevelNpcCreate.GetBloodScale());
	}

	private void CheckPos()
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(_thisTransform.position);
		// Screen y is measured from the bottom edge, so this fires once the boss position is at or
		// below the bottom of the view.
		if (screenPos.y <= 0f)
		{
			CancelInvoke("CheckPos");
			GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();
			enabled = true;
		}
	}

	/// <summary>
	/// Each hit flashes the material. At zero or below the body is tagged "Dead", which Shoot5
	/// watches to end the fight.
	/// </summary>
	private void ApplyDamage(int damage)
	{
		maxBlood -= damage;
		flash.Flash();
		if (maxBlood <= 0)
		{
			_thisTransform.tag = "Dead";
			StartCoroutine("explodeParticlesInstan");
		}
	}

	private IEnumerator explodeParticlesInstan()
	{
		// Spawns a blast every 0.05 s starting after 0.1 s and cancels after 2.5 s, giving roughly
		// fifty explosions.
		InvokeRepeating("explodeParticlesInstan1", 0.1f, 0.05f);
		yield return new WaitForSeconds(2.5f);
		CancelInvoke("explodeParticlesInstan1");
	}

	private void explodeParticlesInstan1()
	{
		// Blasts are scattered up to 10 units either way on x and y, and 0 to 15 units along z,
		// around the body.
		Instantiate(Master.exploed, _thisTransform.position + new Vector3(Random.Range(-10f, 10f), Random.Range(-10f, 10f), Random.Range(0f, 15f)), _thisTransform.rotation);
	}

	private void Update()
	{
		if (Master.gameState != GameState.Running)
		{
			return;
		}
		// Parts 7, 8 and 9 are checked every running frame in any stage. Once destroyed they keep
		// falling and keep re-setting their flag, so Shoot3 and Shoot4 only need to see it true
		// once.
		if (cubeCollision[7] && cubeCollision[7].tag == "Dead")
		{
			SmokingParticles[2].particleEmitter.emit = true;
			Drop(cubeCollision[7], 2);
			_execute[5] = true;
		}
		if (cubeCollision[8] && cubeCollision[8].tag == "Dead")
		{
			SmokingParticles[0].particleEmitter.emit = true;
			Drop(cubeCollision[8], 0);
			_execute[3] = true;
		}
		if (cubeCollision[9] && cubeCollision[9].tag == "Dead")
		{
			SmokingParticles[1].particleEmitter.emit = true;
			Drop(cubeCollision[9], 1);
			_execute[4] = true;
		}
		// Index i of cubeCollision pairs with _attackScript[i] for parts 0 to 6. A destroyed part
		// therefore silences that attack every frame while the boss is fighting.
		if (_l4Boss1State != L4Boss1State.Dead && _l4Boss1State != L4Boss1State.Static)
		{
			Move();
			for (int i = 0; i < 7; i++)
			{
				if (cubeCollision[i] && cubeCollision[i].tag == "Dead")
				{
					_attackScript[i].enabled = false;
				}
			}
		}
		switch (_l4Boss1State)
		{
		case L4Boss1State.Static:
			// The start-attack flag is raised on every frame the boss is still entering.
			InfinitLevelNpcCreate.bossStartAttack = true;
			Move1();
			break;
		case L4Boss1State.Shoot1:
			_time1 += Time.deltaTime;
			if (!_execute[1])
			{
				_execute[1] = true;
				_attackScript[1].enabled = true;
				_attackScript[6].enabled = true;
				cubeCollision[1].tag = "Enemy";
				cubeCollision[6].tag = "Enemy";
			}
			// Attack 0 joins five seconds into Shoot1, counted by _time1, which is reset when the
			// stage ends.
			if (_time1 >= 5f && !_execute[0])
			{
				_execute[0] = true;
				_attackScript[0].enabled = true;
			}
			if (cubeCollision[1].tag == "Dead" && cubeCollision[6].tag == "Dead")
			{
				_execute[0] = false;
				_execute[1] = false;
				_time1 = 0f;
				_l4Boss1State = L4Boss1State.Shoot2;
			}
			break;
		case L4Boss1State.Shoot2:
			if (!_execute[0])
			{
				_execute[0] = true;
				_attackScript[2].enabled = true;
				cubeCollision[2].tag = "Enemy";
				_attackScript[5].enabled = true;
				cubeCollision[5].tag = "Enemy";
			}
			if (cubeCollision[2].tag == "Dead" && cubeCollision[5].tag == "Dead")
			{
				_execute[0] = false;
				_l4Boss1State = L4Boss1State.Shoot3;
			}
			break;
		case L4Boss1State.Shoot3:
			if (!_execute[0])
			{
				_execute[0] = true;
				cubeCollision[8].tag = "Enemy";
				cubeCollision[9].tag = "Enemy";
				_attackScript[3].enabled = true;
				_attackScript[4].enabled = true;
			}
			// Parts 8 and 9 are tracked through the flags set at the top of Update rather than
			// through their tags.
			if (_execute[3] && _execute[4])
			{
				_execute[0] = false;
				_execute[3] = false;
				_execute[4] = false;
				_l4Boss1State = L4Boss1State.Shoot4;
			}
			break;
		case L4Boss1State.Shoot4:
			if (!_execute[0])
			{
				_execute[0] = true;
				// Resetting _time restarts the sine sway from its centre with the wider swing.
				_time = 0f;
				_distance = 30;
				_angle = 50;
				cubeCollision[0].tag = "Enemy";
			}
			// Part 7 only becomes a target after part 0 is destroyed. The stage ends when part 7's
			// flag is set.
			if (!_execute[1] && cubeCollision[0].tag == "Dead")
			{
				_execute[1] = true;
				cubeCollision[7].tag = "Enemy";
			}
			if (_execute[5])
			{
				_execute[0] = false;
				_execute[1] = false;
				_l4Boss1State = L4Boss1State.Shoot5;
			}
			break;
		case L4Boss1State.Shoot5:
			if (!_execute[0])
			{
				_execute[0] = true;
				cubeCollision[3].tag = "Enemy";
				cubeCollision[4].tag = "Enemy";
				_attackScript[7].enabled = true;
			}
			// Once parts 3 and 4 are gone, the body itself becomes a target. _execute[1] stops
			// this from re-tagging the body "Enemy" after ApplyDamage has tagged it "Dead", which
			// would hide it from the check below.
			if (!_execute[1] && cubeCollision[3].tag == "Dead" && cubeCollision[4].tag == "Dead")
			{
				_execute[1] = true;
				_thisTransform.tag = "Enemy";
			}
			if (_thisTransform.tag == "Dead")
			{
				_execute[0] = false;
				_execute[1] = false;
				_attackScript[7].enabled = false;
				_l4Boss1State = L4Boss1State.Dead;
			}
			break;
		case L4Boss1State.Dead:
			if (!_execute[0])
			{
				_execute[0] = true;
				Dead();
			}
			// The body keeps tumbling in Drop slot 3 every frame after the payout.
			Drop(_thisTransform, 3);
			break;
		}
	}

	/// <summary>
	/// Ends the boss music and spawns the sound and explosion. It then swaps brokenBody[0] to the
	/// damaged texture and scatters each award up to 4 units on x and z around the point from
	/// Attack.CountTarget. Finally it reports the kill: LevelOver in normal play, or
	/// OnBossDestroyed in infinity mode.
	/// </summary>
	private void Dead()
	{
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd();
		Instantiate(explodeSoundEffect, _thisTransform.position, Quaternion.identity);
		Instantiate(explodeParticles, _thisTransform.position, _thisTransform.rotation);
		brokenBody[0].renderer.material.mainTexture = brokenTex;
		Vector3 awardPos = Attack.CountTarget(_thisTransform.position, true);
		for (int i = 0; i < awardPrefab.Length; i++)
		{
			Instantiate(awardPrefab[i], awardPos + new Vector3(Random.Range(-4f, 4f), 0f, Random.Range(-4f, 4f)), awardPrefab[i].rotation);
		}
		if (!PlaneMaster.isInfinity)
		{
			GameObject.FindWithTag("Manager").SendMessage("LevelOver");
		}
		else
		{
			InfinitLevelNpcCreate.self.OnBossDestroyed();
		}
	}

	/// <summary>
	/// Fall speed grows linearly with the slot's timer: 3 units/s at first, 13 after one second, 23
	/// after two. Translate and Rotate act in local space, so the spin also turns the fall
	/// direction and the piece tumbles on a curving path.
	/// </summary>
	private void Drop(Transform body, int index)
	{
		DropTime[index] += Time.deltaTime;
		body.Rotate(Vector3.forward * 50f * Time.deltaTime);
		body.Rotate(Vector3.right * 30f * Time.deltaTime);
		body.Translate(Vector3.down * Time.deltaTime * (10f * DropTime[index] + 3f));
	}

	/// <summary>
	/// _distanceTemp is sin(_time/2), a cycle of about 12.6 s. The roll eases toward ±_angle
	/// degrees while x eases toward the opposite side. For example, at _time ≈ 3.14 s the targets
	/// are a 10° roll and x = -15, while the boss creeps forward at 3 units/s.
	/// </summary>
	private void Move()
	{
		_time += Time.deltaTime;
		_distanceTemp = Mathf.Sin(_time * 0.5f);
		_thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0f, 0f, _distanceTemp * _angle), Time.deltaTime * 1.5f);
		_thisTransform.position = new Vector3(Mathf.Lerp(_thisTransform.position.x, _distanceTemp * -_distance, Time.deltaTime), _thisTransform.position.y, _thisTransform.position.z);
		_thisTransform.Translate(Vector3.forward * 3f * Time.deltaTime);
	}

	private void Move1()
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(_thisTransform.position);
		// The threshold is 80% of screen height minus 75 pixels, e.g. 789 on a 1080-pixel screen.
		// Below it the boss slows toward 3 units/s and banks to 30 degrees.
		if (Screen.height * 0.8f - 75f >= screenPos.y)
		{
			_currentSpeed = Mathf.Lerp(_currentSpeed, 3f, Time.deltaTime * 0.5f);
			_thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0f, 0f, 30f), Time.deltaTime * 0.5f);
			_thisTransform.Translate(Vector3.forward * _currentSpeed * Time.deltaTime);
		}
		else
		{
			// Only one levelling step runs here before Shoot1 takes over, after which Move steers
			// the roll.
			_thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0f, 0f, 0f), Time.deltaTime);
			_l4Boss1State = L4Boss1State.Shoot1;
		}
	}
}
