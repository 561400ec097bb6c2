/*
 * A two-stage boss that checks every half second, starting after 5 s, whether its marker has come
 * onto the screen. It then plays its tower animation, arms the towers after 2 s, and repeats an
 * attack cycle that fires a ring of ten bullets. ApplyDamage counts blood down; at zero it stops
 * the attack, untags the towers and itself, and runs setMat. setMat drops articles, switches the
 * hull to a 16-frame wreck flipbook, spawns bursts and smoke, then sends LevelOver. Spawn points
 * are projected along the camera ray to the player's height.
 */
using UnityEngine;
using System.Collections;

public class Level02_boss : MonoBehaviour
{
	public int blood=100;
	//控制器与点/目标点
	public Transform cube;
	public Transform rotatePoint;
	//第二阶段产生的炮塔
	public GameObject[] tower;
	//碰到的爆炸，内有声音
	public GameObject explode;
	//放置爆炸特效的地方
	public Transform[] explodePoint;
	//用来自爆后替换贴图的材质
	public Material mat;
	public Material mat1;
	//贴图
	//爆炸前
	public Texture matTex0;
	//爆炸后补好的
	public Texture matTex;
	//激光击
	public GameObject bullet;
	public Transform firePoint;
	//全屏爆炸所在
	public GameObject plan;
	//物品掉落
	public GameObject[] article;
	//冒烟
	public Transform[] smokePoint;
	public GameObject smoke;
	//载入为飞机，/成废墟所需
	public Renderer[] myRenderer;

	//是否死亡
	private bool _isDead=false;
	//Main Camera 能不能检测到，一出现就攻击
	private bool isScreen=false;
	//控制器
	private Transform player;
	private Transform _thisTransform;
	//动作
	private Animation thisAnimation;
	//是否攻击
	private bool _isStart=false;
	//Boss扣血
	private MaterialFlash matFlash;
	//组投影
	private EnemyProjection shadow;
	/// <summary>
	/// Drop offsets for setMat: article i takes x from position[i] and z from position[i + 2].
	/// </summary>
	private float[] position = {1, 3, -2, -4, 5, 3, -1, -5, 0, 1, -3, -5, 3, 2};

	void Start ()
	{
		_thisTransform = transform;
		isScreen=false;
		_isStart=false;
		_isDead=false;
		InvokeRepeating("chickIsScreen",5.0f,0.5f);
		thisAnimation=animation;
		thisAnimation.wrapMode=WrapMode.Once;

		// Puts the materials back to the intact texture, full scale and zero offset, which setMat
		// changes on death.
		mat.mainTexture=matTex0;
		mat.mainTextureScale=new Vector2(1.0f,1.0f);
		mat.mainTextureOffset=new Vector2(0,0);

		mat1.mainTexture=matTex0;
		mat1.mainTextureScale=new Vector2(1.0f,1.0f);
		mat1.mainTextureOffset=new Vector2(0,0);
		matFlash = gameObject.GetComponent<MaterialFlash>();

		shadow = gameObject.AddComponent<EnemyProjection>();
		shadow.Init(firePoint, new Vector3(2, 2, 2));
	}

	void Update ()
	{
		switch (Master.gameState)
		{
		case GameState.Running:
			// top clears _isStart when it ends, so the next Running frame starts another cycle.
			if(isScreen&&_isStart==false&&_isDead==false)
			{
				_isStart=true;
				StartCoroutine("top");
			}
			break;
		case GameState.Pause:
			break;
		}
	}

	//自爆发射子弹结束后的回位，并继续下次攻击
	IEnumerator top()
	{
		yield return new WaitForSeconds(2);
		tag="Enemy";
		thisAnimation.Blend("top");
		yield return new WaitForSeconds(1);
		thisAnimation.Stop("top");
		yield return new WaitForSeconds(1.5f);
		creatBullet();
		yield return new WaitForSeconds(1.5f);
		thisAnimation.Blend("top1");
		yield return new WaitForSeconds(1);
		thisAnimation.Stop("top1");
		tag="Untagged";
		_isStart=false;
	}
	//检测main camera是否可以检测到
	void chickIsScreen ()
	{
		// Screen y counts up from the bottom, so this is true once the marker has passed below the
		// top edge.
		if(Camera.mainCamera.WorldToScreenPoint(cube.transform.position).y<Screen.height)
		{
			isScreen=true;
			GameObject.Find("Control").SendMessage("ControlRotate",firePoint.position);
			thisAnimation.Play("tower");
			CancelInvoke("chickIsScreen");
			StartCoroutine("towerTag");
            GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();
		}
	}

	//塔防的启动
	IEnumerator towerTag()
	{
		yield return new WaitForSeconds(2.0f);
		for(int i=0;i<tower.Length;i++)
		{
			tower[i].tag="Enemy";
		}
	}

	//扣血并判断是否死亡
	void ApplyDamage (int damage)
	{
		if(_isDead==false)
		{
			blood -= damage;
			matFlash.Flash ();
			//死亡
			if(blood<=0)
			{
                GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd();
				//改变皮肤
				_isDead=true;
				StartCoroutine("setMat");
				// Stopping top can leave the tag as "Enemy", so the tag is cleared below.
				StopCoroutine("top");
				for(int i=0;i<tower.Length;i++)
				{
					// Towers destroy themselves at zero blood, so destroyed entries test false
					// here.
					if(tower[i])
					{
						tower[i].tag="Untagged";
					}
				}
				tag="Untagged";
				//爆炸
				StartCoroutine("explodeParticlesInstan");
			}
		}
	}
	//定时爆炸
	IEnumerator explodeParticlesInstan()
	{
		InvokeRepeating("explodeParticlesInstan1", 0.1f, 0.05f);
		yield return new WaitForSeconds(2.5f);
		CancelInvoke("explodeParticlesInstan1");
	}
	//定点爆炸
	void explodeParticlesInstan1()
	{
		Instantiate(explode,_thisTransform.position + new Vector3(Random.Range(-30f, 30f), Random.Range(-30f, 30f), Random.Range(10f, 15f)),_thisTransform.rotation);
	}
	//改变皮肤、生成东西、特效，全屏爆炸
	IEnumerator setMat () 
	{
		for(int i=0;i<article.Length;i++)
		{
			if(!player)
			{
				GameObject playerObj=GameObject.FindWithTag("Player");
				if(playerObj)
				{
					player=playerObj.transform;
				}
			}
			
			float posY_world;
			if(!player)
			{
				posY_world=60-firePoint.position.y;
			}
			else
			{
				posY_world=player.position.y-firePoint.position.y;
			}
			
			Ray ray=Camera.mainCamera.ScreenPointToRay(Camera.mainCamera.WorldToScreenPoint(firePoint.position));
			float angle=Vector3.Angle(ray.direction,-Vector3.up);
			// Turns the vertical gap into a distance along the camera ray. For example, a 30-unit
			// gap at 60° from straight down gives 60. Stepping that far back from firePoint,
			// toward the camera, reaches the player's height.
			float posY_ray=posY_world/Mathf.Cos(angle*Mathf.Deg2Rad);
		
			ray.origin=firePoint.position;
			Vector3 spawnPos=ray.GetPoint(-posY_ray);
			Instantiate(article[i],spawnPos + new Vector3(position[i], 0, position[i + 2]),
				GameObject.FindWithTag("Control").transform.rotation);
		}
		// Shows the bottom-right cell of a 4×4 sheet: scale 0.25, offset (0.75, 0).
		for(int i=0;i<myRenderer.Length;i++)
		{
			if(myRenderer[i])
			{
				myRenderer[i].materials[0].mainTexture=matTex;
				myRenderer[i].materials[0].mainTextureScale=new Vector2(0.25f,0.25f);
				myRenderer[i].materials[0].mainTextureOffset=new Vector2(0.75f,0);
			}
		}
		mat.mainTexture=matTex;
		mat.mainTextureScale=new Vector2(0.25f,0.25f);

		mat1.mainTexture=matTex;
		mat1.mainTextureScale=new Vector2(0.25f,0.25f);

		for(int i=0;i<explodePoint.Length;i++)
		{
			GameObject burst=(GameObject)Instantiate(explode,explodePoint[i].position,Quaternion.identity);
			burst.GetComponent<ParticleAnimator>().sizeGrow=100;
		}
		for(int i=0;i<smokePoint.Length;i++)
		{
			Instantiate(smoke,smokePoint[i].position,Quaternion.identity);
		}
		plan.renderer.enabled=true;
		
		// Steps row by row from the top-left: i = 0 gives (0, 0.75), i = 5 gives (0.25, 0.5), and
		// i = 15 gives (0.75, 0). Sixteen frames at 0.125 s take 2 s and end on the same cell as
		// the renderers above.
		for(int i=0;i<16;i++)
		{
			mat.mainTextureOffset=new Vector2(i%4*(0.25f),0.75f-i/4*0.25f);
			mat1.mainTextureOffset=new Vector2(i%4*(0.25f),0.75f-i/4*0.25f);
			yield return new WaitForSeconds(0.125f);
		}
		yield return new WaitForSeconds(1.0f);
		GameObject.FindWithTag("Manager").SendMessage("LevelOver");
	}
	//产生子弹/发射方式
	void creatBullet()
	{
		if(!player)
		{
			GameObject playerObj=GameObject.FindWithTag("Player");
			if(playerObj)
			{
				player=playerObj.transform;
			}
		}

		float posY_world;
		if(!player)
		{
			posY_world=60-firePoint.position.y;
		}
		else
		{
			posY_world=player.position.y-firePoint.position.y;
		}

		Ray ray=Camera.mainCamera.ScreenPointToRay(Camera.mainCamera.WorldToScreenPoint(firePoint.position));
		float angle=Vector3.Angle(ray.direction,-Vector3.up);
		float posY_ray=posY_world/Mathf.Cos(angle*Mathf.Deg2Rad);
		
		ray.origin=firePoint.position;
		Vector3 spawnPos=ray.GetPoint(-posY_ray);
		// Ten bullets at 36° steps cover the full circle.
		for(int i=0;i<10;i++)
		{
			Instantiate(bullet,spawnPos,firePoint.rotation*Quaternion.Euler(0, (i*36), 0));
		}
	}
}
