/*
 * Runs a boss fight in which two side pieces and the main body are damaged and destroyed
 * separately, with all behaviour driven by the GameObject tags "Enemy" and "Dead". Start sets up
 * the child hit boxes and the attacks, and marks both side pieces as enemies. Update waits until
 * the terrain starts moving, then holds still for a start delay. After that it alternates two
 * flight passes: Move1 sways right with the body attacking, and Move2 swings left with the body's
 * attacks off. The side pieces fall away as they die, and the body only turns Enemy once both
 * pieces are gone. When the body is tagged Dead, it drops awards, ends the level or notifies the
 * infinite mode, and falls while explosions spawn.
 */
using UnityEngine;
using System.Collections;

public class L3Boss2 : MonoBehaviour
{
	// 血量
	public int []blood;
	// 坏的材质
	public Material brokenMaterial;
	// 奖励
	public Transform[] awardPrefab;
	// 地表物体
	public Transform CyclicTerrain;
	// 飞机身体
	public Transform []brokenBody;
	// 方块部分
	public Transform[] cubeCollision;
	// 螺旋桨
	public Transform[] helicopter;
	
	
	/// <summary>
	/// Defaults to Static (value 0); while Static or Dead, Update skips both the start delay and
	/// the part checks.
	/// </summary>
	private L3Boss2State _l3Boss2State;
	// 攻击技能
	private Attack[] attackScript;
	// 地表移动脚本
	private CyclicTerrainMove _terrainMoveScript;
	/// <summary>
	/// Start replaces this three-element array with whatever GetComponentsInChildren returns.
	/// </summary>
	private BoxCollision[] boxCollisionScript = new BoxCollision[3];
	// 目标位置
	private Vector3 _target;
	// 屏幕坐标
	private float _distanceTemp;
	// 屏幕角度
	private float  _angleTemp;
	// 时间
	private float _time;
	// 开始时间
	private float _startDelay = 8;
	
	/// <summary>
	/// Fall timers: index 0 and 1 are for the two side pieces, index 2 is for the body.
	/// </summary>
	private float[] DropTime = new float[3];
	// 自身变换
	private Transform _thisTransform;
	// 螺旋桨透明度
	private float _alpha;

	private void Start()
	{
		_thisTransform = transform;
		// Child order decides what each index means: 0 and 1 are the body's attacks, 2 and 3 go
		// with the two side pieces.
		attackScript  = _thisTransform.GetComponentsInChildren<Attack>();
		_terrainMoveScript = CyclicTerrain.GetComponent<CyclicTerrainMove>();
		// 关卡开始播放音波
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();
		boxCollisionScript  = _thisTransform.GetComponentsInChildren<BoxCollision>();
		for (int i = 0; i < boxCollisionScript.Length; i++) 
		{
			boxCollisionScript [i].maxBlood = blood [i]* InfinitLevelNpcCreate.GetBloodScale();
			boxCollisionScript [i].enabled = true;
		}
		// Only the side pieces start as enemies; the body takes the Enemy tag only after both
		// pieces are destroyed.
		cubeCollision [0].tag = "Enemy";
		cubeCollision [1].tag = "Enemy";
	}
	private void Update()
	{
		
		if (Master.gameState != GameState.Running)
		{
			return;
		}
		if (_l3Boss2State != L3Boss2State.Dead && _l3Boss2State != L3Boss2State.Static)
		{
			// The delay counts down only after the state has left Static. While it runs, Update
			// returns before the movement switch, so the boss holds still for 8 seconds.
			if (_startDelay > 0)
			{
				_startDelay -= Time.deltaTime;
				return;
			}
			else
			{
				// This uses Unity's null check, so a destroyed piece skips its branch. A piece
				// tagged Dead loses its attack, gets the broken material on its body part and
				// falls a little further each frame.
				if (cubeCollision [0]) 
				{
					if (cubeCollision [0].tag == "Enemy") 
					{
						attackScript [2].enabled = true;
					} 
					else if (cubeCollision [0].tag == "Dead") 
					{
						attackScript [2].enabled = false;
						brokenBody [1].renderer.material = brokenMaterial;
						Drop (cubeCollision [0], 0);
					}
				}
				if (cubeCollision [1]) 
				{
					if (cubeCollision [1].tag == "Enemy") 
					{
						attackScript [3].enabled = true;
					} 
					else if (cubeCollision [1].tag == "Dead") 
					{
						attackScript [3].enabled = false;
						brokenBody [2].renderer.material = brokenMaterial;
						Drop (cubeCollision [1], 1);
					}
				}
				
				// This runs once, because setting the state to Dead makes the outer condition
				// false on every later frame.
				if (_thisTransform.tag == "Dead") 
				{
					// 关闭攻击脚本
					attackScript [0].enabled = false;
					attackScript [1].enabled = false;
					brokenBody [0].renderer.material = brokenMaterial;
					InsAward ();
					// 修改BOSS状态，为死亡状态
					_l3Boss2State = L3Boss2State.Dead;
					if(!PlaneMaster.isInfinity)
						GameObject.FindWithTag ("Manager").SendMessage ("LevelOver");
					else
						InfinitLevelNpcCreate.self.OnBossDestroyed();
					// 音波结束
					GameObject.FindWithTag ("Manager").GetComponent<SoundBackground>().BossWarEnd();
					StartCoroutine("explodeParticlesInstan");
				} 
				// Move2 turns the body's attacks off, so they stay off there.
				else if (_l3Boss2State != L3Boss2State.Move2)
				{
					attackScript [0].enabled = true;
				}
				// The body becomes Enemy only when both pieces are destroyed; Move1 also keys the
				// body's two attacks on this tag.
				if (cubeCollision [0] == null && cubeCollision [1] == null && _l3Boss2State != L3Boss2State.Dead) 
				{
					_thisTransform.tag = "Enemy";
				}
				
			}
				
		}
		
		// 根据boss状态，飞机脚本做出不同处理
		switch (_l3Boss2State)
		{
		case L3Boss2State.Static:
			{
				// 如果地形移动脚本启动移动 
				if (_terrainMoveScript.startMove)
				{
					// 修改攻击 
					InfinitLevelNpcCreate.bossStartAttack = true;
					_l3Boss2State = L3Boss2State.Move1;
				}
				break;
			}
		case L3Boss2State.Move1:
			// 向右运动
			Move1();

			// 螺旋桨渐隐
			_alpha = Mathf.Lerp(_alpha,0,Time.deltaTime*0.5f);
			helicopter[1].renderer.material.SetColor("_Color",new Color(1,1,1,_alpha));

			// 如果boss飞机tag为enemy 
			if (_thisTransform.tag == "Enemy")
			{
				attackScript[0].enabled = true; 
				attackScript[1].enabled = true;
			}
			// _angleTemp is half of _time, so Move1 lasts until _time reaches 8π, about 25.1
			// seconds. Resetting _time lets Move2 start its angle from 0.
			if (_angleTemp >= 4 * Mathf.PI)
			{
				_l3Boss2State = L3Boss2State.Move2;
				_time = 0;
			}
			break;
		case L3Boss2State.Move2:
			// 向左运动 
			Move2();
			// 螺旋桨渐现
			_alpha = Mathf.Lerp(_alpha,1,Time.deltaTime*0.5f);
			helicopter[1].renderer.material.SetColor("_Color",new Color(1,1,1,_alpha));
			// 关闭攻击脚本
			attackScript[1].enabled = false;
			attackScript[0].enabled = false;
			// Move2 ends at an angle of 2π, after about 12.6 seconds, and the cycle goes back to
			// Move1.
			if (_angleTemp >= 2 * Mathf.PI)
			{
				_l3Boss2State = L3Boss2State.Move1;
				_time = 0;
			}
			break;
		case L3Boss2State.Dead:
			// 死亡后自由下落
			DropTime[2] += Time.deltaTime ;
			_thisTransform.Rotate(Vector3.up*50*Time.deltaTime);
			_thisTransform.Translate(Vector3.down*Time.deltaTime * (10 * DropTime[2]+3),Space.World);
			break;
		}

	}

	IEnumerator explodeParticlesInstan()
	{
		// Spawning starts after 0.1 s and repeats every 0.05 s; cancelling at 2.5 s gives about 48
		// explosions.
		InvokeRepeating("explodeParticlesInstan1",0.1F,0.05F);
		yield return new WaitForSeconds(2.5F);
		CancelInvoke("explodeParticlesInstan1");
	}
	
	void explodeParticlesInstan1(){
		// Each explosion is offset randomly by ±10 on x and y and by 0 to 15 on z around the boss.
		Instantiate(Master.exploed,_thisTransform.position+new Vector3(Random.Range(-10f,10f),Random.Range(-10f,10f),Random.Range(0f,15f)),_thisTransform.rotation);

	}
	// 产生奖励
	private void InsAward()
	{
		// Awards are placed around the world point at the screen centre at a fixed camera depth,
		// scattered up to 3 units on x and z.
		_target = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,34.64102f));
		for (int i = 0; i < awardPrefab.Length; i++)
		{
			Instantiate(awardPrefab[i],_target + new Vector3(Random.Range(-3f,3f),0,Random.Range(-3f,3f)),awardPrefab[i].rotation );
		}
	}
	// 自由下落
	private void Drop(Transform body,int index)
	{
		// Each piece keeps its own timer, so its fall speed of 10·t+3 counts from the first frame
		// it was found Dead.
		DropTime[index] += Time.deltaTime ;
		body.Rotate(Vector3.forward*50*Time.deltaTime);
		body.Translate(Vector3.down*Time.deltaTime * (10 * DropTime[index]+3),Space.World);
	}
	// 向X正方向移动
	private void Move1()
	{
		_time += Time.deltaTime;
		// The x target is -10·sin(angle), sweeping between -10 and 10; the roll follows the same
		// sine by up to 15 degrees.
		_angleTemp = _time*0.5f;
		_distanceTemp = Mathf.Sin(_angleTemp);
		// 左右转机头 
		_thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation,Quaternion.Euler(0,180,_distanceTemp*-15),Time.deltaTime);
		
		_target = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,34.64102f));
		// ahead is the current heading scaled to 30, so the z target keeps the boss 30 units back
		// along its heading from the screen-centre point.
		Vector3 ahead = _thisTransform.rotation*Vector3.forward*30;
		_thisTransform.position = new Vector3(Mathf.Lerp(_thisTransform.position.x,_distanceTemp*-10,Time.deltaTime),_thisTransform.position.y,Mathf.Lerp(_thisTransform.position.z,_target.z - ahead.z,Time.deltaTime));

		// 前进
		_thisTransform.Translate(Vector3.forward*3*Time.deltaTime,Space.World);
	}
	// 向X负方向移动
	private void Move2()
	{
		_time += Time.deltaTime;
		_angleTemp = _time*0.5f;
		_distanceTemp = Mathf.Cos(_angleTemp);
		
		
		 // 左右转机头 
		_thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation,Quaternion.Euler(0,_distanceTemp*180,_distanceTemp*20),Time.deltaTime*2);
		
		_target = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,34.64102f));
		Vector3 ahead = _thisTransform.rotation*Vector3.forward*30;

		// 向左移动并且出屏幕 
		_thisTransform.position = new Vector3(Mathf.Lerp(_thisTransform.position.x,_target.x - ahead.x,Time.deltaTime*1.5f),_thisTransform.position.y,Mathf.Lerp(_thisTransform.position.z,_target.z - ahead.z,Time.deltaTime*1.5f));
	}

	
	private enum L3Boss2State
	{
		Static = 0,
		Move1 = 1,
		Move2 = 2,
		Dead = 3
	}
}
