/*
 * Controls a boss that waits off screen, flies in, and changes its attack set as its health falls.
 * While Static, the first Update schedules CheckPos every 0.5 s and disables the component.
 * CheckPos projects the boss to the screen, re-enables it in Move1 to slide in with smoke, and
 * later switches to Move, which starts the fight and tags the boss "Enemy". ApplyDamage chooses
 * Shoot2, Shoot3 or Dead from health thresholds, and each of those states swaps Attack components
 * once behind an _execute latch. Dead disables every attack, spawns effects and awards, ends the
 * level or notifies endless mode, then spins and falls.
 */
using System.Collections;
using UnityEngine;

public class L5Boss1 : MonoBehaviour
{
	private enum L5Boss1State
	{
		Static,
		Move1,
		Move,
		Shoot1,
		Shoot2,
		Shoot3,
		Shoot4,
		Shoot5,
		Dead
	}
	
	public Texture brokenTex;
	public Transform[] brokenBody;
	public GameObject explodeParticles;
	public GameObject explodeSoundEffect;
	public int maxBlood = 200;
	public Transform[] smokingParticles;
	public Transform[] awardPrefab;
	
	private int _currentBlood;
	private MaterialFlash flash;
	private L5Boss1State _l5Boss1State;
	private bool[] _execute = new bool[4];
	/// <summary>
	/// Holds the fall time per dropped body; only index 0 is used, for the boss itself.
	/// </summary>
	private float[] DropTime = new float[1];
	private Attack[] _attackScript;
	
	private Transform _thisTransform;
	private int _angle = 10;
	private int _distance = 5;
	private float _time;
	private float _distanceTemp;
	
	// Use this for initialization
	void Start ()
	{
		_thisTransform = transform;
		flash = _thisTransform.GetComponent<MaterialFlash> ();
		// Health, and with it the phase thresholds, scales with the endless-mode factor and rounds
		// up, e.g. 200 * 1.25 = 250.
		maxBlood = Mathf.CeilToInt (maxBlood * InfinitLevelNpcCreate.GetBloodScale());
		_currentBlood = maxBlood;
		_attackScript = _thisTransform.GetComponents<Attack>();
	}
	
	void ApplyDamage (int damage)
	{
		// With maxBlood 200, the boss goes to Shoot2 at 150 or less, Shoot3 at 80 or less, and
		// Dead at 0 or less. A hit large enough to cross both thresholds goes straight to Shoot3.
		// Later hits reassign the same state, but the latches in Update keep the swaps from
		// repeating.
		_currentBlood -= damage;
		flash.Flash ();
		if (_currentBlood <= 0)
		{
			_thisTransform.tag = "Dead";
			_l5Boss1State = L5Boss1State.Dead;
			StartCoroutine("explodeParticlesInstan");
		}
		else if (_currentBlood <= maxBlood*0.4f)
		{
			_l5Boss1State = L5Boss1State.Shoot3;
		}
		else if (_currentBlood <= maxBlood*0.75f)
		{
			_l5Boss1State = L5Boss1State.Shoot2;
		}
	}

	private IEnumerator explodeParticlesInstan()
	{
		InvokeRepeating("explodeParticlesInstan1",0.1f,0.05f);
		yield return new WaitForSeconds(2.5f);
		CancelInvoke("explodeParticlesInstan1");
	}

	private void explodeParticlesInstan1()
	{
		Instantiate(Master.exploed,_thisTransform.position+new Vector3(Random.Range(-10f,10f)
			,Random.Range(0f,30f),Random.Range(0f,15f)),_thisTransform.rotation);
	}
	
	/// <summary>
	/// Polled through InvokeRepeating while the component is disabled. With a 1080 px screen, Move1
	/// starts below 1296 px and Move starts at 681 px or lower, which also stops the polling.
	/// </summary>
	void CheckPos ()
	{
		// Project to Screen
		float height = Camera.main.WorldToScreenPoint(_thisTransform.position).y;
		
		// Static
		if (height <= Screen.height * 0.7f - 75)
		{
			CancelInvoke ("CheckPos");
			_l5Boss1State = L5Boss1State.Move;
		}
		// Move
		else if (height <= Screen.height*1.2f)
		{	
			_l5Boss1State = L5Boss1State.Move1;
			for(int i = 0; i < smokingParticles.Length ; i ++)
			{
				smokingParticles[i].particleEmitter.emit = true;
			}
			// Re-enables Update, which the Static case turned off.
			enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Master.gameState != GameState.Running) { return; }
		// The sway also runs in Move1, so its forward 3 adds to the -8 slide for a net -5 units
		// per second.
		if (_l5Boss1State != L5Boss1State.Static && _l5Boss1State != L5Boss1State.Dead)
		{
			Move ();
		}
		switch (_l5Boss1State)
		{
		case L5Boss1State.Move1:
			_thisTransform.Translate (Vector3.forward * -8 * Time.deltaTime);
			break;
		case L5Boss1State.Move:
			InfinitLevelNpcCreate.bossStartAttack = true;
			GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();
			_thisTransform.tag = "Enemy";
			_l5Boss1State = L5Boss1State.Shoot1;
			break;
		case L5Boss1State.Static:
			// Runs once, because disabling the component right after stops further Updates until
			// CheckPos turns it back on.
			InvokeRepeating ("CheckPos", 0, 0.5f);
			enabled = false;
			break;
		case L5Boss1State.Shoot1:
			if (!_execute[0])
			{
				_execute[0] = true;
				_attackScript[0].enabled = true;
				_attackScript[1].enabled = true;
				_attackScript[2].enabled = true;
			}
			break;
		case L5Boss1State.Shoot2:
			if (!_execute[1])
			{
				_execute[1] = true;
				_attackScript[0].enabled = false;
				_attackScript[1].enabled = false;
				_attackScript[2].enabled = false;
				
				_attackScript[3].enabled = true;
				_attackScript[4].enabled = true;
				_attackScript[5].enabled = true;
			}
			break;
		case L5Boss1State.Shoot3:
			if (!_execute[2])
			{
				_execute[2] = true;
				_attackScript[0].enabled = false;
				_attackScript[1].enabled = false;
				_attackScript[2].enabled = false;
				_attackScript[4].enabled = false;
				_attackScript[3].enabled = false;
				
				_attackScript[6].enabled = true;
			}
			break;
		case L5Boss1State.Dead:
			if (!_execute[3])
			{
				_execute[3] = true;
				_attackScript[0].enabled = false;
				_attackScript[1].enabled = false;
				_attackScript[2].enabled = false;
				_attackScript[3].enabled = false;
				_attackScript[4].enabled = false;
				_attackScript[5].enabled = false;
				_attackScript[6].enabled = false;
				
				Dead();
			}
			Drop(_thisTransform,0);
			break;
		}
	}
	
	/// <summary>
	/// Fall speed grows with elapsed time, as 10 * t + 3, so after 1 s the body falls at 13 units
	/// per second while spinning 80 degrees per second.
	/// </summary>
	private void Drop (Transform body, int index)
	{
		DropTime [index] += Time.deltaTime;
		body.Rotate(Vector3.up*80*Time.deltaTime);
		body.Translate(Vector3.down*Time.deltaTime*(10*DropTime [index] + 3));
	}
	
	private void Dead ()
	{
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd();
		Instantiate (explodeSoundEffect, _thisTransform.position, Quaternion.identity);
		Instantiate (explodeParticles, _thisTransform.position, _thisTransform.rotation);
		for (int i = 0; i < brokenBody.Length; i++)
		{
			brokenBody [i].renderer.material.mainTexture = brokenTex;
		}
		Vector3 awardPos = Attack.CountTarget(_thisTransform.position,true);
		for (int i = 0; i < awardPrefab.Length; i ++)
		{	
			Instantiate(awardPrefab[i],awardPos + new Vector3(Random.Range(-4f,4f),0,Random.Range(-4f,4f)),awardPrefab[i].rotation);
		}
		// Outside endless mode the manager ends the level; in endless mode the spawner is told the
		// boss is gone.
		if(!PlaneMaster.isInfinity)
		{
			GameObject.FindWithTag("Manager").SendMessage("LevelOver");
		}
		else
		{
			InfinitLevelNpcCreate.self.OnBossDestroyed();
		}
	}
	
	/// <summary>
	/// Sin(_time * 0.5) repeats about every 12.6 s. At its peak, the boss rolls toward 10 degrees
	/// and drifts toward x = -5 while moving forward at 3 units per second.
	/// </summary>
	void Move ()
	{
		_time += Time.deltaTime;
		_distanceTemp = Mathf.Sin (_time * 0.5f);
		_thisTransform.rotation = Quaternion.Lerp (_thisTransform.rotation, Quaternion.Euler(0, 0, _distanceTemp * _angle), Time.deltaTime * 2);
		_thisTransform.position = new Vector3 (Mathf.Lerp (_thisTransform.position.x, _distanceTemp * -_distance, Time.deltaTime), _thisTransform.position.y, _thisTransform.position.z);
		_thisTransform.Translate (Vector3.forward * 3 * Time.deltaTime);
	}
}
