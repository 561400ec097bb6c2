using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Boss that rises into view, then runs three timed phases. Each phase ends once every Transform in
/// its group is tagged "Dead".
/// </summary>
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

	private level04_boss_02.State state;

	private float stateTime;

	private Transform thisTransform;

	private bool[] _execute = new bool[4];

	private float speed1;

	private float controlSpeed = 3f;

	private Animation thisAnimation;

	private void Start()
	{
		this.thisTransform = base.transform;
		this.thisAnimation = base.animation;
		this.thisAnimation.wrapMode = WrapMode.Once;
		// Enables itself only when the boss is between the bottom of the screen and 80% of its
		// height minus 75 px.
		base.InvokeRepeating("isScreen", 0.1f, 0.5f);
		this._attackScript = this.thisTransform.GetComponents<Attack>();
		base.enabled = false;
	}

	private void Update()
	{
		GameState gameState = Master.gameState;
		if (gameState != GameState.Running)
		{
			return;
		}
		this.stateTime += Time.deltaTime;
		switch (this.state)
		{
		case level04_boss_02.State.up:
			// Rises at 5 units per second for 4.5 seconds, then slows down over the next second.
			if (this.stateTime > 0f && this.stateTime < 4.5f)
			{
				this.speed1 = 5f;
			}
			if (this.stateTime >= 4.5f && this.stateTime < 5.5f && this.speed1 > 0f)
			{
				this.speed1 -= Time.deltaTime * 5f;
			}
			this.thisTransform.Translate(Vector3.up * this.speed1 * Time.deltaTime);
			if (this.stateTime >= 5.5f)
			{
				InfinitLevelNpcCreate.bossStartAttack = true;
				this.state = level04_boss_02.State.war1;
				this.speed1 = 0f;
				this.stateTime = 0f;
			}
			break;
		case level04_boss_02.State.war1:
			if (this.stateTime >= 0f && this.stateTime <= 1f && this.speed1 < this.controlSpeed)
			{
				this.speed1 += Time.deltaTime * this.controlSpeed;
				if (this.speed1 > this.controlSpeed)
				{
					this.speed1 = this.controlSpeed;
				}
			}
			this.thisTransform.Translate(Vector3.forward * this.speed1 * Time.deltaTime);
			// Each action fires in the frames that overlap its 0.1 s window, so a long frame does not
			// skip it. The IsPlaying check stops a restart when the window spans several frames.
			if (this.stateTime > 0.6f && this.stateTime - Time.deltaTime < 0.7f && !this.thisAnimation.IsPlaying("idle"))
			{
				this.thisAnimation.Play("idle");
			}
			if (this.stateTime > 1f && this.stateTime - Time.deltaTime < 1.1f)
			{
				for (int i = 0; i < this.war1G.Length; i++)
				{
					this.war1G[i].tag = "Enemy";
				}
			}
			if (this.stateTime > 1.1f)
			{
				this.war1Att();
			}
			// The loop breaks at the first part still alive, so the phase only advances when the
			// last index is reached, meaning all parts are dead. An empty group never advances.
			if (this.stateTime > 2f)
			{
				for (int j = 0; j < this.war1G.Length; j++)
				{
					if (this.war1G[j].tag == "Dead")
					{
						if (j == this.war1G.Length - 1)
						{
							this.state = level04_boss_02.State.war2;
							// Negative speed pushes the boss backward, and it accelerates forward
							// again from second 3 of the next phase.
							this.speed1 = -8f;
							this.stateTime = 0f;
						}
					}
					else
					{
						break;
					}
				}
			}
			break;
		case level04_boss_02.State.war2:
			if (this.stateTime >= 3f && this.stateTime <= 5f && this.speed1 < this.controlSpeed)
			{
				this.speed1 += Time.deltaTime * 6f;
				if (this.speed1 > this.controlSpeed)
				{
					this.speed1 = this.controlSpeed;
				}
			}
			this.thisTransform.Translate(Vector3.forward * this.speed1 * Time.deltaTime);
			if (this.stateTime > 3.6f && this.stateTime < 5f && !this.thisAnimation.IsPlaying("idle4"))
			{
				this.thisAnimation.Play("idle4");
			}
			if (this.stateTime > 6f && this.stateTime - Time.deltaTime < 6.1f && !this.thisAnimation.IsPlaying("idle0"))
			{
				this.thisAnimation.Play("idle0");
			}
			if (this.stateTime > 7f && this.stateTime - Time.deltaTime < 7.1f && !this.thisAnimation.IsPlaying("idle1"))
			{
				this.thisAnimation.Play("idle1");
			}
			if (this.stateTime > 8f && this.stateTime - Time.deltaTime < 8.1f && !this.thisAnimation.IsPlaying("idle2"))
			{
				this.thisAnimation.Play("idle2");
			}
			if (this.stateTime > 9f && this.stateTime - Time.deltaTime < 9.1f && !this.thisAnimation.IsPlaying("idle3"))
			{
				this.thisAnimation.Play("idle3");
				// Attack 9 stays on through war3 and is switched off only on the move to dead.
				this._attackScript[9].enabled = true;
			}
			if (this.stateTime > 5.8f && this.stateTime - Time.deltaTime < 5.9f)
			{
				for (int k = 0; k < this.war2G.Length; k++)
				{
					this.war2G[k].tag = "Enemy";
				}
			}
			if (this.stateTime > 5.9f)
			{
				this.war2Att();
			}
			if (this.stateTime > 5.9f)
			{
				for (int k = 0; k < this.war2G.Length; k++)
				{
					if (this.war2G[k].tag == "Dead")
					{
						if (k == this.war2G.Length - 1)
						{
							this.state = level04_boss_02.State.war3;
							this.speed1 = -8f;
							this.stateTime = 0f;
						}
					}
					else
					{
						break;
					}
				}
			}
			break;
		case level04_boss_02.State.war3:
			if (this.stateTime >= 5f && this.stateTime <= 7f && this.speed1 < this.controlSpeed)
			{
				this.speed1 += Time.deltaTime * 6f;
				if (this.speed1 > this.controlSpeed)
				{
					this.speed1 = this.controlSpeed;
				}
			}
			this.thisTransform.Translate(Vector3.forward * this.speed1 * Time.deltaTime);
			if (this.stateTime > 5.6f && this.stateTime - Time.deltaTime < 5.7f && !this.thisAnimation.IsPlaying("idle5"))
			{
				this.thisAnimation.Play("idle5");
			}
			if (this.stateTime > 6.3f && this.stateTime - Time.deltaTime < 6.4f)
			{
				for (int l = 0; l < this.war3G.Length; l++)
				{
					this.war3G[l].tag = "Enemy";
				}
			}
			if (this.stateTime > 6.5f)
			{
				this.war3Att();
			}
			if (this.stateTime > 6.5f)
			{
				for (int l = 0; l < this.war3G.Length; l++)
				{
					if (this.war3G[l].tag == "Dead")
					{
						if (l == this.war3G.Length - 1)
						{
							this._attackScript[9].enabled = false;
							this.state = level04_boss_02.State.dead;
							this.speed1 = 0f;
							this.stateTime = 0f;
						}
					}
					else
					{
						break;
					}
				}
			}
			break;
		case level04_boss_02.State.dead:
			// Keeps drifting forward at controlSpeed while sinking for up to 6 seconds, with the
			// sink speed building to about 5.
			this.thisTransform.Translate(Vector3.forward * this.controlSpeed * Time.deltaTime);
			if (this.stateTime > 0f && this.stateTime < 6f)
			{
				if (this.speed1 < 5f)
				{
					this.speed1 += Time.deltaTime * 5f;
				}
				this.thisTransform.Translate(Vector3.up * -this.speed1 * Time.deltaTime);
			}
			// Guard makes Dead run once even though this state stays active.
			if (!this._execute[3])
			{
				this._execute[3] = true;
				this.Dead();
			}
			break;
		}
	}

	private IEnumerator explodeParticlesInstan()
	{
		base.InvokeRepeating("explodeParticlesInstan1", 0.1f, 0.05f);
		yield return new WaitForSeconds(2.5f);
		base.CancelInvoke("explodeParticlesInstan1");
		yield break;
	}

	private void explodeParticlesInstan1()
	{
		UnityEngine.Object.Instantiate(Master.exploed, this.thisTransform.position + new Vector3(UnityEngine.Random.Range(-10f, 10f), UnityEngine.Random.Range(-10f, 10f), UnityEngine.Random.Range(0f, 55f)), this.thisTransform.rotation);
	}

	private void Dead()
	{
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd();
		base.StartCoroutine("explodeParticlesInstan");
		Vector3 pt = Attack.CountTarget(this.point.position, true);
		for (int i = 0; i < this.awardPrefab.Length; i++)
		{
			UnityEngine.Object.Instantiate(this.awardPrefab[i], pt + new Vector3(UnityEngine.Random.Range(-4f, 4f), 0f, UnityEngine.Random.Range(-4f, 4f)), this.awardPrefab[i].rotation);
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
	/// Attack script index i is matched to war1G[i], so war1G must not have more entries than the
	/// attack scripts before index 3.
	/// </summary>
	private void war1Att()
	{
		for (int i = 0; i < this.war1G.Length; i++)
		{
			if (this.war1G[i].tag == "Dead")
			{
				this._attackScript[i].enabled = false;
			}
		}
		if (!this._execute[0])
		{
			this._execute[0] = true;
			for (int j = 0; j < this.war1G.Length; j++)
			{
				this._attackScript[j].enabled = true;
			}
		}
	}

	/// <summary>
	/// war2G[0] is matched to attacks 3 and 4, and war2G[1] to attacks 5 and 6.
	/// </summary>
	private void war2Att()
	{
		if (this.war2G[0].tag == "Dead")
		{
			this._attackScript[3].enabled = false;
			this._attackScript[4].enabled = false;
		}
		if (this.war2G[1].tag == "Dead")
		{
			this._attackScript[5].enabled = false;
			this._attackScript[6].enabled = false;
		}
		if (!this._execute[1])
		{
			this._execute[1] = true;
			for (int i = 3; i < 7; i++)
			{
				this._attackScript[i].enabled = true;
			}
		}
	}

	/// <summary>
	/// war3G[0] is matched to attack 7, and war3G[1] to attack 8.
	/// </summary>
	private void war3Att()
	{
		if (this.war3G[0].tag == "Dead")
		{
			this._attackScript[7].enabled = false;
		}
		if (this.war3G[1].tag == "Dead")
		{
			this._attackScript[8].enabled = false;
		}
		if (!this._execute[2])
		{
			this._execute[2] = true;
			for (int i = 7; i < 9; i++)
			{
				this._attackScript[i].enabled = true;
			}
		}
	}

	private void isScreen()
	{
		Vector3 vector = Camera.mainCamera.WorldToScreenPoint(this.thisTransform.position);
		if (vector.y > 0f && (float)Screen.height * 0.8f - 75f > vector.y)
		{
			base.enabled = true;
			GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();
			this.state = level04_boss_02.State.up;
			this.stateTime = 0f;
			base.CancelInvoke("isScreen");
		}
	}
}
