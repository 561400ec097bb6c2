/*
 * A turret that stays idle until its tag becomes "Enemy", as Level02_boss.towerTag sets it. While
 * Running, it then fires repeated three-shot bursts at −5°, 0° and +5° with a short muzzle flash.
 * Pausing stops the burst, which starts over from the beginning when play resumes. At zero blood
 * it removes its shadow, destroys itself and spawns its explosion and sound.
 */
using UnityEngine;
using System.Collections;

public class Tower : MonoBehaviour
{
	public int blood=100;
	//子弹
	public GameObject bullet;
	//爆炸
	public GameObject explode;
	//火力点
	public Transform firePoint;
	//爆炸前生成爆炸的所在点
	public Transform explodePoint;
	//火之所在
	public Transform flash;
	//爆炸声响
	public GameObject explodeSoundEffect;

	//飞机与地面的距离
	private float Y_world;
	//控制器
	private Transform player;
	//射击次数
	private bool UnStartCoroutine;
	//扣血
	private MaterialFlash matFlash;
	//投影仪
	private EnemyProjection shadow;

	void Start () 
	{
		UnStartCoroutine=false;
		//脚本，扣血减速的代码
		matFlash = gameObject.GetComponent<MaterialFlash>();
		//生成投影仪组件
		shadow = gameObject.AddComponent<EnemyProjection>();
		shadow.Init(firePoint, new Vector3(2, 2, 2));
	}
	void Update ()
	{
		switch (Master.gameState)
		{
		case GameState.Running:
            if (tag == "Enemy" && !UnStartCoroutine)
			{
				StartCoroutine("createBullet");
				UnStartCoroutine=true;
			}
			break;
		case GameState.Pause:
			// Stopping mid-burst can leave the flash renderer on until the next flash turns it
			// off.
			if(UnStartCoroutine)
			{
				StopCoroutine("createBullet");
				UnStartCoroutine=false;
			}
			break;
		}
	}

	//产生子弹
	public IEnumerator createBullet()
	{
		yield return new WaitForSeconds(1.5f);
		Bullet(-5);
		flash.renderer.enabled=true;
		yield return new WaitForSeconds(0.1f);
		flash.renderer.enabled=false;
		yield return new WaitForSeconds(0.15f);
		Bullet(0);
		flash.renderer.enabled=true;
		yield return new WaitForSeconds(0.1f);
		flash.renderer.enabled=false;
		yield return new WaitForSeconds(0.25f);
		Bullet(5);
		flash.renderer.enabled=true;
		yield return new WaitForSeconds(0.1f);
		flash.renderer.enabled=false;
		UnStartCoroutine=false;
	}
	//发射方式
	private void Bullet(float euler)//发射方式
	{
		if(!player)
		{
			GameObject playerObj=GameObject.FindWithTag("Player");
			if(playerObj)
			{
				player=playerObj.transform;
			}
		}
		if(!player)//没有player飞机的时候变化
		{
			Y_world=60-firePoint.position.y;
		}
		else 
		{
			Y_world=player.position.y-firePoint.position.y;
		}
		Ray ray=Camera.mainCamera.ScreenPointToRay(Camera.mainCamera.WorldToScreenPoint(firePoint.position));
		float angle=Vector3.Angle(ray.direction,-Vector3.up);
		// Same projection as the boss: the vertical gap divided by the cosine of the ray's angle
		// from straight down.
		float posY_ray=Y_world/Mathf.Cos(angle*Mathf.Deg2Rad);

		ray.origin=firePoint.position;
		Vector3 spawnPos=ray.GetPoint(-posY_ray);

		Instantiate(bullet,spawnPos,firePoint.rotation*Quaternion.Euler(0, euler, 0));
	}

	//扣血
	void ApplyDamage (int damage)
	{
		blood -= damage;
		matFlash.Flash ();
		if(blood<=0)
		{
			// Destroy takes effect at the end of the frame, so the explosion below still reads
			// explodePoint.
			shadow.Destroy ();
			Destroy(gameObject);
			if(explode)
			{
				Instantiate(explode,explodePoint.position,Quaternion.identity);
			}
			Instantiate(explodeSoundEffect,explodePoint.position,Quaternion.identity);
		}
	}
}
