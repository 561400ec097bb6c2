/*
 * Runs a three-wave boss fight. isScreen polls until the boss is inside the lower part of the
 * screen, then enables Update, which climbs the boss into view and steps through war1, war2 and
 * war3 on a per-state timer. Each wave times its animations, tags its war1G, war2G or war3G parts
 * as "Enemy", and enables their Attack components through war1Att, war2Att or war3Att. A wave
 * moves on only when every one of its parts is tagged "Dead". Between waves the boss backs off at
 * speed -8 before easing forward again. After the last wave, Dead pays out rewards and the boss
 * sinks away.
 */
using System.Collections;
using UnityEngine;

public class level04_boss_02 : MonoBehaviour
{
	private enum State
	{
		noState,
		up,
		war1,
		war2,
		war3,
		dead
	}

	public Transform[] war1G;

	public Transform[] war2G;

	public Transform[] war3G;

	public Transform[] awardPrefab;

	public Transform point;

	private Attack[] _attackScript;

	private State state;

	private float stateTime;

	private Transform thisTransform;

	/// <summary>
	/// One-shot guards. Entries [0], [1] and [2] enable each wave's attacks once, and [3] makes
	/// Dead run once.
	/// </summary>
	private bool[] _execute = new bool[4];

	private float speed1;

	/// <summary>
	/// Cruising forward speed. Each wave accelerates speed1 up to it, and the dead state moves
	/// forward at it.
	/// </summary>
	private float controlSpeed = 3f;

	private Animation thisAnimation;

	private void Start()
	{
		thisTransform = transform;
		thisAnimation = animation;
		thisAnimation.wrapMode = WrapMode.Once;
		// Update stays off until isScreen finds the boss on screen.
		InvokeRepeating("isScreen", 0.1f, 0.5f);
		_attackScript = thisTransform.GetComponents<Attack>();
		enabled = false;
	}

	private void Update()
	{
		if (Master.gameState != GameState.Running)
		{
			return;
		}
		stateTime += Time.deltaTime;
		switch (state)
		{
		case State.up:
			// Rises at 5 units/s for 4.5 s, then loses 5 units/s of speed per second for one
			// second. That is about 25 units of climb before war1 starts.
			if (stateTime > 0f && stateTime < 4.5f)
			{
				speed1 = 5f;
			}
			if (stateTime >= 4.5f && stateTime < 5.5f && speed1 > 0f)
			{
				speed1 -= Time.deltaTime * 5f;
			}
			thisTransform.Translate(Vector3.up * speed1 * Time.deltaTime);
			if (stateTime >= 5.5f)
			{
				InfinitLevelNpcCreate.bossStartAttack = true;
				state = State.war1;
				speed1 = 0f;
				stateTime = 0f;
			}
			break;
		case State.war1:
			// Reaches cruising speed within the first second, e.g. from 0 at 3 units/s gained per
			// second.
			if (stateTime >= 0f && stateTime <= 1f && speed1 < controlSpeed)
			{
				speed1 += Time.deltaTime * controlSpeed;
				if (speed1 > controlSpeed)
				{
					speed1 = controlSpeed;
				}
			}
			thisTransform.Translate(Vector3.forward * speed1 * Time.deltaTime);
			// Each action fires in the frames that overlap its 0.1 s window, so a long frame does not
			// skip it. The IsPlaying check stops a restart when the window spans several frames.
			if (stateTime > 0.6f && stateTime - Time.deltaTime < 0.7f && !thisAnimation.IsPlaying("idle"))
			{
				thisAnimation.Play("idle");
			}
			if (stateTime > 1f && stateTime - Time.deltaTime < 1.1f)
			{
				for (int i = 0; i < war1G.Length; i++)
				{
					war1G[i].tag = "Enemy";
				}
			}
			if (stateTime > 1.1f)
			{
				war1Att();
			}
			// The loop breaks at the first part not yet "Dead". The state therefore changes only
			// when the last index is reached with every part dead, and an empty array never
			// advances.
			if (stateTime > 2f)
			{
				for (int j = 0; j < war1G.Length; j++)
				{
					if (war1G[j].tag == "Dead")
					{
						if (j == war1G.Length - 1)
						{
							state = State.war2;
							// Negative speed1 makes the boss back away. war2 leaves it at -8 for
							// three seconds, 24 units back, then accelerates at 6 per second and
							// reaches 3 about 1.8 s later, inside the 3–5 s window.
							speed1 = -8f;
							stateTime = 0f;
						}
					}
					else
					{
						break;
					}
				}
			}
			break;
		case State.war2:
			if (stateTime >= 3f && stateTime <= 5f && speed1 < controlSpeed)
			{
				speed1 += Time.deltaTime * 6f;
				if (speed1 > controlSpeed)
				{
					speed1 = controlSpeed;
				}
			}
			thisTransform.Translate(Vector3.forward * speed1 * Time.deltaTime);
			// This window uses a plain range instead of the overlap test, so only IsPlaying keeps
			// idle4 from restarting each frame.
			if (stateTime > 3.6f && stateTime < 5f && !thisAnimation.IsPlaying("idle4"))
			{
				thisAnimation.Play("idle4");
			}
			if (stateTime > 6f && stateTime - Time.deltaTime < 6.1f && !thisAnimation.IsPlaying("idle0"))
			{
				thisAnimation.Play("idle0");
			}
			if (stateTime > 7f && stateTime - Time.deltaTime < 7.1f && !thisAnimation.IsPlaying("idle1"))
			{
				thisAnimation.Play("idle1");
			}
			if (stateTime > 8f && stateTime - Time.deltaTime < 8.1f && !thisAnimation.IsPlaying("idle2"))
			{
				thisAnimation.Play("idle2");
			}
			if (stateTime > 9f && stateTime - Time.deltaTime < 9.1f && !thisAnimation.IsPlaying("idle3"))
			{
				thisAnimation.Play("idle3");
				// Attack 9 is switched on with idle3 and stays on until war3 is cleared.
				_attackScript[9].enabled = true;
			}
			if (stateTime > 5.8f && stateTime - Time.deltaTime < 5.9f)
			{
				for (int k = 0; k < war2G.Length; k++)
				{
					war2G[k].tag = "Enemy";
				}
			}
			if (stateTime > 5.9f)
			{
				war2Att();
			}
			// Same all-dead check as war1. The parts are tagged at 5.8 s, before the attacks and
			// this check begin at 5.9 s.
			if (stateTime > 5.9f)
			{
				for (int k = 0; k < war2G.Length; k++)
				{
					if (war2G[k].tag == "Dead")
					{
						if (k == war2G.Length - 1)
						{
							state = State.war3;
							speed1 = -8f;
							stateTime = 0f;
						}
					}
					else
					{
						break;
					}
				}
			}
			break;
		case State.war3:
			// war3 backs off for five seconds at -8, about 40 units, before accelerating.
			if (stateTime >= 5f && stateTime <= 7f && speed1 < controlSpeed)
			{
				speed1 += Time.deltaTime * 6f;
				if (speed1 > controlSpeed)
				{
					speed1 = controlSpeed;
				}
			}
			thisTransform.Translate(Vector3.forward * speed1 * Time.deltaTime);
			if (stateTime > 5.6f && stateTime - Time.deltaTime < 5.7f && !thisAnimation.IsPlaying("idle5"))
			{
				thisAnimation.Play("idle5");
			}
			if (stateTime > 6.3f && stateTime - Time.deltaTime < 6.4f)
			{
				for (int l = 0; l < war3G.Length; l++)
				{
					war3G[l].tag = "Enemy";
				}
			}
			if (stateTime > 6.5f)
			{
				war3Att();
			}
			if (stateTime > 6.5f)
			{
				for (int l = 0; l < war3G.Length; l++)
				{
					if (war3G[l].tag == "Dead")
					{
						if (l == war3G.Length - 1)
						{
							_attackScript[9].enabled = false;
							state = State.dead;
							speed1 = 0f;
							stateTime = 0f;
						}
					}
					else
					{
						break;
					}
				}
			}
			break;
		case State.dead:
			thisTransform.Translate(Vector3.forward * controlSpeed * Time.deltaTime);
			// For six seconds the boss also sinks, its speed growing by 5 per second. The check
			// comes before the add, so the speed can end slightly above 5.
			if (stateTime > 0f && stateTime < 6f)
			{
				if (speed1 < 5f)
				{
					speed1 += Time.deltaTime * 5f;
				}
				thisTransform.Translate(Vector3.up * -speed1 * Time.deltaTime);
			}
			if (!_execute[3])
			{
				_execute[3] = true;
				Dead();
			}
			break;
		}
	}

	/// <summary>
	/// Spawns a blast every 0.05 s from 0.1 s on and stops after 2.5 s.
	/// </summary>
	private IEnumerator explodeParticlesInstan()
	{
		InvokeRepeating("explodeParticlesInstan1", 0.1f, 0.05f);
		yield return new WaitForSeconds(2.5f);
		CancelInvoke("explodeParticlesInstan1");
	}

	private void explodeParticlesInstan1()
	{
		// Blasts spread up to 10 units on x and y and up to 55 units along z.
		Instantiate(Master.exploed, thisTransform.position + new Vector3(Random.Range(-10f, 10f), Random.Range(-10f, 10f), Random.Range(0f, 55f)), thisTransform.rotation);
	}

	/// <summary>
	/// Clearing war3 alone triggers this. It ends the boss music, starts the explosions, and
	/// scatters awards up to 4 units on x and z around the target derived from point. It then sends
	/// LevelOver, or calls OnBossDestroyed in infinity mode.
	/// </summary>
	private void Dead()
	{
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd();
		StartCoroutine("explodeParticlesInstan");
		Vector3 awardPos = Attack.CountTarget(point.position, true);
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
	/// Attack index matches the war1G index. Dead parts lose their attack on every call, and the
	/// enable-all block runs only on the first call.
	/// </summary>
	private void war1Att()
	{
		for (int i = 0; i < war1G.Length; i++)
		{
			if (war1G[i].tag == "Dead")
			{
				_attackScript[i].enabled = false;
			}
		}
		if (!_execute[0])
		{
			_execute[0] = true;
			for (int j = 0; j < war1G.Length; j++)
			{
				_attackScript[j].enabled = true;
			}
		}
	}

	/// <summary>
	/// Part 0 owns attacks 3 and 4, and part 1 owns attacks 5 and 6. All four are enabled on the
	/// first call, and a dead part's pair is switched off on later calls.
	/// </summary>
	private void war2Att()
	{
		if (war2G[0].tag == "Dead")
		{
			_attackScript[3].enabled = false;
			_attackScript[4].enabled = false;
		}
		if (war2G[1].tag == "Dead")
		{
			_attackScript[5].enabled = false;
			_attackScript[6].enabled = false;
		}
		if (!_execute[1])
		{
			_execute[1] = true;
			for (int i = 3; i < 7; i++)
			{
				_attackScript[i].enabled = true;
			}
		}
	}

	/// <summary>
	/// Part 0 owns attack 7 and part 1 owns attack 8. Both are enabled together on the first call
	/// only.
	/// </summary>
	private void war3Att()
	{
		if (war3G[0].tag == "Dead")
		{
			_attackScript[7].enabled = false;
		}
		if (war3G[1].tag == "Dead")
		{
			_attackScript[8].enabled = false;
		}
		if (!_execute[2])
		{
			_execute[2] = true;
			for (int i = 7; i < 9; i++)
			{
				_attackScript[i].enabled = true;
			}
		}
	}

	private void isScreen()
	{
		Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(thisTransform.position);
		// Starts the fight only while the boss lies between the bottom edge and 80% of screen
		// height minus 75 pixels.
		if (screenPos.y > 0f && Screen.height * 0.8f - 75f > screenPos.y)
		{
			enabled = true;
			GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();
			state = State.up;
			stateTime = 0f;
			CancelInvoke("isScreen");
		}
	}
}
