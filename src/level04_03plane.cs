/*
 * An enemy plane that flies a timed manoeuvre, then shoots, and can only be destroyed once it
 * starts shooting. Update only advances CountTime while Master.gameState is Running, and it drives
 * speed and pitch changes from that time. For the Left and Right paths it adds a turn between 8
 * and 10.5 s, and after 8.5 s it starts the fire coroutine once. ApplyDamage ignores hits before
 * 8.5 s. When blood runs out it scores, spawns effects and an optional pickup, stops firing and
 * destroys the plane.
 */
using UnityEngine;
using System.Collections;

public class level04_03plane : MonoBehaviour
{
	// 效果体
	public GameObject Explode;
	// 物品
	public GameObject Article;
	// 爆炸音效
	public GameObject explodeSoundEffect;
	
	// 飞机模型
	public GameObject body;
	
	// 模型爆炸贴图
	public Texture tex;
	
	// 飞机路劲
	public CarrierPlanePaht path;
	
	
	/// <summary>
	/// Blocks a second death from hits that arrive in the same frame, before Destroy takes effect.
	/// </summary>
	private bool _dead = false;
	
	/// <summary>
	/// May be null; ApplyDamage checks it before flashing.
	/// </summary>
	private MaterialFlash flash;
	private Transform _thisTransform;
	/// <summary>
	/// Set when fire is started, so Update starts it only once and ApplyDamage knows whether there
	/// is a coroutine to stop.
	/// </summary>
	private bool _isStrat;
	
	
	
	/// <summary>
	/// Seconds of Running time since spawn; it does not advance while the game is in any other
	/// state.
	/// </summary>
	private float CountTime;
	/// <summary>
	/// Pitch rate in degrees per second, eased up toward 45 and back to 0 in each pitch phase;
	/// rotate2 and rotate3 are the yaw and roll rates of the turn.
	/// </summary>
	private float rotate1;
	private float rotate2;
	private float rotate3;
	
	/// <summary>
	/// Forward speed: it reaches about 5 within 0.25 s, gains 10 over 3 to 3.5 s to about 15, and
	/// loses 10 over 5.5 to 6 s back to about 5.
	/// </summary>
	private float speed1;
	private float speed2;
	private float speed3;

	public GameObject Bullet;
	/// <summary>
	/// Middle mode uses index 0; the paired mode uses indices 1 and 2.
	/// </summary>
	public Transform[] FirePoint;
	
	
	
	
	public int blood = 5;
	
	
	
	
	public int score = 10;
	
	
	
	
	public bool IsBullet = true;
	
	
	
	
	/// <summary>
	/// Extra delay after firing is started (so after 8.5 s) before the first volley.
	/// </summary>
	public float startBulletTime = 0;
	
	
	
	public bool IsMiddle = true;
	
	
	
	
	
	
	public bool IsPlayer = true;
	
	
	
	public int BulletCount = 2;
	
	
	
	public float BulletTime = 0.3f;

	void Start()
	{
		_thisTransform = transform;
		
		UIManager.AddEnemyCount();
		
		flash = _thisTransform.GetComponent<MaterialFlash> ();
	}
	
	
	// Update is called once per frame
	void Update ()
	{	
		if(Master.gameState == GameState.Running)
		{
			CountTime += Time.deltaTime;
			
			if(CountTime > 0 && CountTime < 1 && speed1 < 5)
			{
				speed1 += Time.deltaTime * 20f;
			}
			
			if(CountTime >= 1 && CountTime < 2)
			{
				if(rotate1 <= 45)
				{
					rotate1 += Time.deltaTime * 45;
				}
				// The rate climbs from 0 toward 45 during this second and falls back over the
				// next, so the pitch eases in and out; the 6.5 to 8.5 s phase uses the opposite
				// sign.
				_thisTransform.Rotate(_thisTransform.right * -rotate1 * Time.deltaTime);
			}
			
			if(CountTime >= 2 && CountTime < 3)
			{
				if(rotate1 > 0)
				{
					rotate1 -= Time.deltaTime * 45;
				}
				_thisTransform.Rotate(_thisTransform.right * -rotate1 * Time.deltaTime);
			}
			
			if(CountTime >= 3 && CountTime <= 3.5f)
			{
				speed1 += Time.deltaTime * 20f;
			}
			
			if(CountTime >= 5.5f && CountTime <= 6f)
			{
				speed1 -= Time.deltaTime * 20f;
			}
			
			if(CountTime >= 6.5f && CountTime < 7.5f)
			{
				if(rotate1 <= 45)
				{
					rotate1 += Time.deltaTime * 45;
				}
				_thisTransform.Rotate(_thisTransform.right * rotate1 * Time.deltaTime);
			}
			
			if(CountTime >= 7.5f && CountTime < 8.5f)
			{
				if(rotate1 > 0)
				{
					rotate1 -= Time.deltaTime * 45;
				}
				_thisTransform.Rotate(_thisTransform.right * rotate1 * Time.deltaTime);
			}
			
			
			
			// Firing begins at the same moment ApplyDamage stops ignoring hits.
			if(CountTime > 8.5f)
			{
				if(IsBullet==true)
				{
					if(_isStrat==false)
					{
						StartCoroutine("fire");
						_isStrat=true;
						
					}
					
				}
			}
				
			
			
			_thisTransform.Translate(_thisTransform.forward * speed1 * Time.deltaTime);
			
			switch(path)
			{
			case CarrierPlanePaht.Down:
				break;
				
			case CarrierPlanePaht.Right:
				// Over 8 to 10.5 s the yaw rate ramps to 90 deg/s and the roll rate to 180 deg/s
				// within about a second; Left uses the opposite yaw sign with the same roll.
				if(CountTime > 8 && CountTime <10.5f)
				{
					
					if(rotate2 < 90)
					{
						rotate2 += Time.deltaTime * 90;
					}
					
					_thisTransform.Rotate(Vector3.up, rotate2 * Time.deltaTime);
					
					if(rotate3 < 180)
					{
						rotate3 += Time.deltaTime * 180;
					}
					
					_thisTransform.Rotate(_thisTransform.forward, -rotate3 * Time.deltaTime);
					
					
				}
				break;
				
			case CarrierPlanePaht.Left:
				if(CountTime > 8 && CountTime < 10.5f)
				{
					if(rotate2 < 90)
					{
						rotate2 += Time.deltaTime * 90;
					}
					
					_thisTransform.Rotate(Vector3.up, -rotate2 * Time.deltaTime);
					
					if(rotate3 < 180)
					{
						rotate3 += Time.deltaTime * 180;
					}
					
					_thisTransform.Rotate(_thisTransform.forward, -rotate3 * Time.deltaTime);
					
					
				}
				break;
			
			}
		}
		
	
	}
	
	
	
	void ApplyDamage(int damage) 
	{
			
			if (!_dead) 
			{
				// The plane cannot be damaged during its entry manoeuvre.
				if(CountTime < 8.5f)
				{
					return;
				}
				
				if (flash != null) 
				{
				 	flash.Flash();
				}
				
				blood -= damage;
				
				if(blood <= 0)
				{
					_dead = true;
				
					tag = "Dead";
				
					PlaneMaster.AddScores(score);
		
					UIManager.AddDestroyCount();
				
					Instantiate(explodeSoundEffect, _thisTransform.position, Quaternion.identity);
				
					body.renderer.material.mainTexture = tex;
				
					Instantiate (Explode, _thisTransform.position, Quaternion.identity);
		
		
					// The pickup is dropped at the player's height so it lies in the player's
					// plane of play; with no player, y = 70 is used.
					if (Article) 
					{
						if(PlaneMaster.Player)
						{
							Instantiate(Article,
							new Vector3(_thisTransform.position.x,PlaneMaster.Player.transform.position.y,
							_thisTransform.position.z),Quaternion.identity);
						}
						else
						{
							Instantiate(Article,
							new Vector3(_thisTransform.position.x,70,
							_thisTransform.position.z),Quaternion.identity);
						}
				
					}
				
					if(_isStrat)
					{
						// Stopping by name matches the name-based StartCoroutine in Update.
						StopCoroutine("fire");
					}
				
					Destroy(gameObject);
				
				}
				
				
				
				
			}
		
		
		
	}

	/// <summary>
	/// Yaw-only heading, captured once after the start delay and used for every bullet in the
	/// volleys.
	/// </summary>
	private Quaternion fireRotation;

	
	
	
	
	/// <summary>
	/// Waits startBulletTime, then fires BulletCount volleys spaced BulletTime apart, with the
	/// heading flattened to yaw only. Middle mode uses FirePoint[0]; otherwise FirePoint[1] and [2]
	/// fire in pairs. IsPlayer aims each bullet at the player. Every branch reads
	/// PlaneMaster.Player, so the volley ends when the player is gone.
	/// </summary>
	public IEnumerator fire()
	{
		yield return new WaitForSeconds(startBulletTime);
		fireRotation = Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0);
		
		if(IsMiddle)
		{
			if(IsPlayer)
			{
				for(int i=0; i<BulletCount; i++)
				{
					if(PlaneMaster.Player == null)
						yield break;
					// Bullets use the fire point's X and Z but the player's Y; LookAt then
					// replaces fireRotation so they aim straight at the player.
					GameObject bullet = (GameObject)Instantiate(Bullet,new Vector3(FirePoint[0].position.x,PlaneMaster.Player.transform.position.y,FirePoint[0].position.z), fireRotation);
					bullet.transform.LookAt(PlaneMaster.Player.transform.position);
					yield return new WaitForSeconds(BulletTime);
				}
			}
			
			else
			{
				for(int i=0; i<BulletCount; i++)
				{
					if(PlaneMaster.Player == null)
						yield break;
					Instantiate(Bullet,new Vector3(FirePoint[0].position.x,PlaneMaster.Player.transform.position.y,FirePoint[0].position.z), fireRotation);
					yield return new WaitForSeconds(BulletTime);
				}
			}
			
			
		}
		
		else
		{
			if(IsPlayer)
			{
				for(int i=0; i<BulletCount; i++)
				{
					if(PlaneMaster.Player == null)
						yield break;
					GameObject bullet = (GameObject)Instantiate(Bullet,new Vector3(FirePoint[1].position.x,PlaneMaster.Player.transform.position.y,FirePoint[1].position.z), fireRotation);
					bullet.transform.LookAt(PlaneMaster.Player.transform.position);
					// Both side points fire on each step, so this mode spawns 2 × BulletCount
					// bullets.
					bullet = (GameObject)Instantiate(Bullet,new Vector3(FirePoint[2].position.x,PlaneMaster.Player.transform.position.y,FirePoint[2].position.z), fireRotation);
					bullet.transform.LookAt(PlaneMaster.Player.transform.position);
					yield return new WaitForSeconds(BulletTime);
				}
			}
			
			else
			{
				for(int i=0; i<BulletCount; i++)
				{
					if(PlaneMaster.Player == null)
						yield break;
					Instantiate(Bullet,new Vector3(FirePoint[1].position.x,PlaneMaster.Player.transform.position.y,FirePoint[1].position.z), fireRotation);
					Instantiate(Bullet,new Vector3(FirePoint[2].position.x,PlaneMaster.Player.transform.position.y,FirePoint[2].position.z), fireRotation);
					yield return new WaitForSeconds(BulletTime);
				}
			}
			
			
		}
		
		
	}
	
}
