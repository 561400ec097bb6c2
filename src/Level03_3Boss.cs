/*
 * Runs a boss that first flies through and off the top of the screen, then returns at half scale,
 * then attacks in two stages. Start records the full health and reads the forward speed, and a
 * repeating screen check keeps Update idle until the boss is far below the screen. flyStage moves
 * from entering (0) to hovering (1) to the first attack pattern (2). Losing half its health
 * switches it to a swaying laser-and-missile cycle (3). ApplyDamage lowers the health, and once it
 * goes below zero the boss is marked dead: awards appear, the level ends, and Update makes the
 * boss fall and spin.
 */
using UnityEngine;
using System.Collections;

public class Level03_3Boss : MonoBehaviour
{
	// 血量
	public int blood = 3000;
	
	// 显示时爆炸效果
	public GameObject exploed;
	// 受伤后变成黑色贴图
	public Texture Texdamage;
	// 身体部分
	public GameObject[] planebody;
	// 蓄力光
	public Transform[] ParticleBullet;
	// 奖励
	public Transform[] awardPrefab;
	
	// 关卡地形
	public Transform CyclicTerrain;



	private CyclicTerrainMove _terrainMoveScript;
		
	
	// 自身变换
	private Transform thisTransform;
	
	// 飞行速度
	private float speed;
	// 自旋角度
	private float rotate1;
	private float rotate2;
	private float rotate3;
	
	// 是否已经出现动画
	private int flyStage;

	// 是否进入屏幕
	private bool isScreen;

	// 状态变化时间
	private float stateTime;
	
	// 计时器
	private float _time;
	// 前进速度
	private float forwordSpeed;

	// 是否死亡
	private bool dead;
	// 最大血量
	private int maxBlood;
	// 下落时的g值
	private float _g;
	

	private MaterialFlash flash;
	// 攻击脚本
	private Attack[] _attackScript;
	// 导弹的发射状态
	private ShootState _shootState;
	private void Start()
	{
		thisTransform = transform;
		maxBlood = blood;
		// 获得飞行速度
		forwordSpeed = GameObject.FindWithTag ("Control").GetComponent<Control> ().ForwardSpeed;
		// 关卡开始播放音波
		GameObject.FindWithTag ("Manager").GetComponent<SoundBackground>().BossWarBegin();
		flash = thisTransform.GetComponent<MaterialFlash>();
		// 获得攻击类数组
		_attackScript = thisTransform.GetComponents<Attack>();
		_terrainMoveScript = CyclicTerrain.GetComponent<CyclicTerrainMove>();
		// The first check comes after 3 seconds, then one every 0.5 s until the boss is found
		// below the screen.
		InvokeRepeating("isChickScreen",3,0.5f);
	}
	
	private void Update()
	{
		if (Master.gameState != GameState.Running)
		{
			return;
		}
		
		
		if (!isScreen)
		{
			return;
		}
		
		if (dead)
		{
			// 重力加速
			if (_g < 10)
			{
				_g++;
			}
			
			// 下落
			thisTransform.Translate(-Vector3.up * _g * Time.deltaTime, Space.World);
			thisTransform.Rotate(thisTransform.forward, Time.deltaTime * 120, Space.World);
			thisTransform.Translate(thisTransform.forward * 15 * Time.deltaTime, Space.World);

			thisTransform.Rotate(Quaternion.Euler(thisTransform.eulerAngles.x,thisTransform.eulerAngles.y,0) * -Vector3.right,Time.deltaTime*-10,Space.World);
			
			return;
		}
		
		if (flyStage == 2)
		{
			//不同状态的 导弹攻击
			switch (_shootState)
			{
			// In stage 2, both attacks are enabled once; Shoot2 then does nothing, so they stay on
			// until the stage-3 switch turns them off.
			case ShootState.Shoot1:
				_attackScript[0].enabled = true;
				_attackScript[1].enabled = true;
				_shootState = ShootState.Shoot2;
				break;
			case ShootState.Shoot2:
				break;
			}
		}
		else if (flyStage == 3)
		{
			
			//不同状态的 蓄力光波激光和导弹攻击，激光朝前
			switch (_shootState)
			{
			// Stage 3 cycles through 5 seconds of charge particles, then attack 1 for at least 1
			// second. That attack ends only when its first coroutine flag is false, and the cycle
			// returns to the particles.
			case ShootState.Shoot1:
				_time += Time.deltaTime;
				for (int i = 0; i < ParticleBullet.Length; i++)
				{
					ParticleBullet[i].particleEmitter.emit = true;
				}
				if (_time > 5)
				{
					_time = 0;
					for (int i = 0; i < ParticleBullet.Length; i++)
					{
						ParticleBullet[i].particleEmitter.emit = false;
					}
					_shootState = ShootState.Shoot2;
				}
				break;
			case ShootState.Shoot2:
				_attackScript[1].enabled = true;
				_time += Time.deltaTime;
				if (_time > 1 && _attackScript[1]._stopCoroutine[0] == false)
				{
					_time = 0;
					_attackScript[1].enabled = false;
						_shootState = ShootState.Shoot1;
				}
				break;
			}
		}
		
		//状态计时器
		stateTime += Time.deltaTime;
			
			//出现状态
		if (flyStage == 0)
		{
			//减速飞行
			speed = Mathf.Lerp(speed, 50, Time.deltaTime * 5);
			thisTransform.Translate(thisTransform.forward * speed * Time.deltaTime, Space.World);
			

			// 判断是否完全进入屏幕
			if (Camera.main.WorldToScreenPoint(thisTransform.position).y >= Screen.height + 20)
			{
				flyStage = 1;
				speed = 0;
				thisTransform.localScale = new Vector3(thisTransform.localScale.x * 0.5f, thisTransform.localScale.y * 0.5f, thisTransform.localScale.z * 0.5f);
				thisTransform.position = new Vector3(0,65,920);
			}
		}
		//悬停状态
		if (flyStage == 1 && _terrainMoveScript.startMove)
			{
				// 判断是否已经到达指定地点
				if (Camera.main.WorldToScreenPoint(thisTransform.position).y <= Screen.height * 0.8f - 75f)
				{
					// 到达后进入运动状态
					flyStage = 2;
					stateTime = 0;
					// 设置元素为敌人
					tag = "Enemy";
				}
				
			}
		//运动状态
		if (flyStage == 2)
		{
			//加速飞行
			if (speed < forwordSpeed)
			{
				speed += forwordSpeed * Time.deltaTime;
				if (speed > forwordSpeed)
				{
					speed = forwordSpeed;
				}
			}
			thisTransform.Translate(thisTransform.forward * speed * Time.deltaTime, Space.World);
			
			// 上下往复运动 第一种状态
			thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation,Quaternion.identity*Quaternion.Euler(0,0,-10*Mathf.Cos(stateTime+1)),Time.deltaTime);
		}
			
			//第二种状态 
		if (flyStage == 3)
		{	thisTransform.Translate(thisTransform.forward*speed *Time.deltaTime,Space.World);
			// sway has a period of 3π seconds (about 9.4 s); the x velocity is -6·sway and the
			// roll target is 20·sway degrees, while forward speed keeps its stage-2 value.
			float sway  = Mathf.Cos(stateTime/1.5f);
			thisTransform.Translate(new Vector3(-6*sway,0,0) * Time.deltaTime,Space.World);
			thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation,Quaternion.identity*Quaternion.Euler(0,0,20*sway),Time.deltaTime);
		}
		// 当boss血量小于 最大值一半的时候，进入第二状态
		if (blood < (int)(maxBlood * 0.5f) && flyStage == 2)
		{
			flyStage = 3;
			stateTime = 0;
			// 关闭攻击脚本
			_attackScript[0].enabled = false;
			_attackScript[1].enabled = false;
			_shootState = ShootState.Shoot1;
		}

	}
	
	// 检测是否进入屏幕
	private void isChickScreen()
	{
		// A negative screen y: the boss must be more than 1.2 screen heights below the bottom of
		// the screen.
		if (Camera.mainCamera.WorldToScreenPoint(thisTransform.position).y < Screen.height * -1.2f)
		{
			isScreen = true;
			CancelInvoke("isChickScreen");
		}
	}
	
	/// <summary>
	/// blood must drop below 0, not just reach 0: with 3000, exactly 3000 damage leaves 0 and the
	/// boss survives, and any more kills it.
	/// </summary>
	private void ApplyDamage(int damage)
	{
		
		if (dead)
		{
			return;
		}
		
		blood -= damage;
		flash.Flash();
		if (blood < 0)
		{
			// dead makes every later call return at once, so this block runs only once.
			dead = true;
			tag = "Dead";
			if (exploed)
			{
				Instantiate(exploed, thisTransform.position, Quaternion.identity);
			}
			
			for (int i = 0; i < planebody.Length; i++)
			{
				planebody[i].renderer.material.mainTexture = Texdamage;
			}
				
				// 关闭蓄力光波
			for (int i = 0; i < ParticleBullet.Length; i++)
				{
					ParticleBullet[i].particleEmitter.emit = false;
				}
			GameObject.FindWithTag ("Manager").GetComponent<SoundBackground>().BossWarEnd();
				
			// 出现奖励
			InsAward();
				
			// 关卡通关
			GameObject.FindWithTag ("Manager").SendMessage ("LevelOver");
			StartCoroutine("explodeParticlesInstan");
		}
	}
	/// <summary>
	/// This uses the same timing as the other death explosions: about 48 spawns over 2.5 seconds.
	/// </summary>
	IEnumerator explodeParticlesInstan()
	{
		InvokeRepeating("explodeParticlesInstan1",0.1F,0.05F);
		yield return new WaitForSeconds(2.5F);
		CancelInvoke("explodeParticlesInstan1");
	}
	
	void explodeParticlesInstan1(){
		Instantiate(Master.exploed,thisTransform.position+new Vector3(Random.Range(-10f,10f),Random.Range(-10f,10f),Random.Range(0f,15f)),thisTransform.rotation);
		
	} 
	
	// 产生奖励
	private void InsAward()
	{
		// Awards scatter up to 4 units on x and z around the point Attack.CountTarget returns for
		// the boss position.
		Vector3 target = Attack.CountTarget(thisTransform.position,true);
		for (int i = 0; i < awardPrefab.Length; i++)
		{
			Instantiate(awardPrefab[i],target + new Vector3(Random.Range(-4f,4f),0,Random.Range(-4f,4f)),awardPrefab[i].rotation );
		}
	}
	
		/// <summary>
		/// Entering a collider tagged Trigger sets enabled, which lets Update run if this component
		/// was disabled.
		/// </summary>
		void OnTriggerEnter(Collider other)
	{
		// 如果boss成功起飞，脚本激活
		if (other.gameObject.tag == "Trigger")
		{
			enabled = true;
		}

	}
	
	private enum ShootState
	{
		Shoot1 = 0,
		Shoot2 = 1,
		Shoot3 = 2
	}
}
