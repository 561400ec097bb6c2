/*
 * Flies an enemy plane through a fixed, timed entry. CountTime only advances while isActivity is
 * set and the game is Running, and it drives a script of speed changes and turns in Update. The
 * plane fires once 8.5 s have passed, and ApplyDamage ignores hits until that same mark. On death
 * the plane scores, spawns effects and an optional pickup, stops firing and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class CarrierPlane : MonoBehaviour {

	public int blood = 5;
	public int score = 10;
	/// <summary>
	/// Until this is set, Update does nothing and CountTime stays frozen.
	/// </summary>
	public bool isActivity;
	
	public GameObject Bullet;
	public bool IsBullet = true;
	public bool IsMiddle = true;
	public bool IsPlayer = true;
	public int BulletCount=2;
	public float BulletTime=0.3f;
	public Transform[] FirePoint;
	public float startBulletTime;
	
	public GameObject Explode;
	public GameObject Article;
	public GameObject explodeSoundEffect; 
	public GameObject body;
	public Texture tex;
	

	bool _dead = false;
	MaterialFlash flash;
	Transform _thisTransform;
	/// <summary>
	/// Filled in by fire with the plane's current yaw only, so bullets spawn level whatever the
	/// plane's pitch or roll.
	/// </summary>
	Quaternion fireRotation=new Quaternion();

	/// <summary>
	/// Set once fire has been started, so Update starts it only once and ApplyDamage knows whether
	/// to stop it.
	/// </summary>
	bool _isStrat=false;

	public CarrierPlanePaht path;

	float CountTime=0;

	float rotate1=0;
	float rotate2=0;
	float rotate3=0;

	float speed1=0;
	float speed2=0;
	float speed3=0;
	// Use this for initialization
	void Start () {
		_thisTransform = transform;
		UIManager.AddEnemyCount();
		flash = _thisTransform.GetComponent<MaterialFlash>();

	}
	
	// Update is called once per frame
	void Update () {

		if (!isActivity) return;

		if(Master.gameState != GameState.Running) return; 

		CountTime+=Time.deltaTime;

		// Speed ramps at 20 units/s² until it reaches 10, about half a second in. From 3 to 3.5 s
		// it gains another 10 (about 20), and from 5.5 to 6 s it loses 10 (back to about 10).
		if(CountTime>0&&CountTime<1&&speed1<10)
		{

			speed1+=Time.deltaTime*20;
		}

		// The pitch rate climbs from 0 to about 45 °/s over this second and falls back over the
		// next, so the nose turns roughly 22.5° + 22.5° = 45° in total. From 6.5 to 8.5 s the same
		// turn is made with the opposite sign.
		if(CountTime>=1&&CountTime<2)
		{

			if(rotate1<=45)
			{

				rotate1+=Time.deltaTime*45;

			}

			_thisTransform.Rotate(_thisTransform.right*-rotate1*Time.deltaTime, Space.World);

			
		}


		if(CountTime>=2&&CountTime<3)
		{
			if(rotate1>0)
			{
				
				rotate1-=Time.deltaTime*45;
				
			}
			
			_thisTransform.Rotate(_thisTransform.right*-rotate1*Time.deltaTime, Space.World);
			
		
		}


		if(CountTime>=3&&CountTime<=3.5f)
		{
			speed1+=Time.deltaTime*20;
		
		}

		if(CountTime>=5.5f&&CountTime<=6)
		{
			speed1-=Time.deltaTime*20;
			
		}

		if(CountTime>=6.5f&&CountTime<7.5f)
		{

			if(rotate1<=45)
			{
				
				rotate1+=Time.deltaTime*45;
				
			}
			
			_thisTransform.Rotate(_thisTransform.right*rotate1*Time.deltaTime, Space.World);
		
		}


		if(CountTime>=7.5f&&CountTime<8.5f)
		{
		if(rotate1>0)
			{
				
				rotate1-=Time.deltaTime*45;
				
			}
			
			_thisTransform.Rotate(_thisTransform.right*rotate1*Time.deltaTime, Space.World);

		
		}


		// Starts strictly after 8.5 s, the same moment ApplyDamage starts accepting hits. With
		// IsBullet false, this plane never fires.
		if(CountTime>8.5f&&IsBullet&&!_isStrat)
		{
StartCoroutine("fire");

			_isStrat=true;
			
			
		}

		// Moves along the current facing each frame, so the rotations above steer the flight path.
		_thisTransform.Translate(_thisTransform.forward*speed1*Time.deltaTime, Space.World);

		
		switch(path)
		{
		case CarrierPlanePaht.Down:
			break;
		case CarrierPlanePaht.Right:

			// The yaw rate eases to 90 °/s within a second and holds, so over 2.5 s the plane
			// turns about 45 + 135 = 180° around world up. Meanwhile the roll rate reaches 180
			// °/s, giving about 90 + 270 = 360° of roll. Left mirrors only the yaw sign.
			if(CountTime>8&&CountTime<10.5f)
				
			{
				
				if(rotate2<90)
				{
					
					rotate2+=Time.deltaTime*90;
					
				}
				
				
				_thisTransform.Rotate(Vector3.up,rotate2*Time.deltaTime, Space.World);
				
				
				if(rotate3<180)
				{
					
					rotate3+=Time.deltaTime*180;
					
				}
				
				
				_thisTransform.Rotate(_thisTransform.forward,-rotate3*Time.deltaTime, Space.World);
				
				
			}
			break;
		case CarrierPlanePaht.Left:

			if(CountTime>8&&CountTime<10.5f)
				
			{
				
				if(rotate2<90)
				{
					
					rotate2+=Time.deltaTime*90;
					
				}
				
				
				_thisTransform.Rotate(Vector3.up,-rotate2*Time.deltaTime, Space.World);
				
				
				if(rotate3<180)
				{
					
					rotate3+=Time.deltaTime*180;
					
				}
				
				
				_thisTransform.Rotate(_thisTransform.forward,-rotate3*Time.deltaTime, Space.World);
				
				
			}
			break;
		}
		
	}
	
	void ApplyDamage(int damage)
	{
        
		if (!_dead)
		{


		// Hits before 8.5 s of flight are dropped entirely, not stored.
		if(CountTime<8.5f)
		{
		return;
		}


			if (flash != null)
			{
				flash.Flash();
			}
			
			blood -= damage;
			if (blood <= 0)
			{
				_dead = true;
				tag = "Dead";
				PlaneMaster.AddScores(score);
				UIManager.AddDestroyCount();
	
					Instantiate(explodeSoundEffect, _thisTransform.position, Quaternion.identity); 
				body.renderer.material.mainTexture=tex;
		
				Instantiate(Explode, _thisTransform.position, Quaternion.identity);


				if (Article != null)
				{
					// The pickup spawns at the player's height; with no player a height of 70 is
					// used.
					if(PlaneMaster.Player != null)
						Instantiate(Article, new Vector3(_thisTransform.position.x, PlaneMaster.Player.transform.position.y, _thisTransform.position.z), Quaternion.identity);
					else
						Instantiate(Article, new Vector3(_thisTransform.position.x,70,_thisTransform.position.z), Quaternion.identity);
				}

				if(_isStrat)
				{
					StopCoroutine("fire");
				}

					Destroy(gameObject);
			
			}
		}
	}
	public IEnumerator fire() {
		yield return new WaitForSeconds(startBulletTime);

		fireRotation=Quaternion.Euler(0,_thisTransform.rotation.eulerAngles.y,0);
		
		// IsMiddle fires one bullet per volley from FirePoint[0]; otherwise two fire from
		// FirePoint[1] and FirePoint[2], so FirePoint needs at least one or at least three
		// entries. IsPlayer turns each bullet to face the player, and spawn height is always the
		// player's y.
		if(IsMiddle)
		{
			if (IsPlayer)
			{

				// Fires BulletCount volleys BulletTime apart: with the defaults 2 and 0.3, shots
				// leave at 0 and 0.3 s after the start delay.
				for(int i=0;i<BulletCount;i++)
				{
					// The volley ends when the player is gone.
					if(PlaneMaster.Player == null)
						yield break;
					GameObject bullet=(GameObject)Instantiate(Bullet, 
					                                        new Vector3(FirePoint[0].position.x, PlaneMaster.Player.transform.position.y, FirePoint[0].position.z),
					                                        fireRotation);
					
					bullet.transform.LookAt(PlaneMaster.Player.transform.position);

					
					yield return new WaitForSeconds(BulletTime);
				}
			}
			else
			{
				for(int i=0;i<BulletCount;i++)
				{				
					if(PlaneMaster.Player == null)
						yield break;
					
					Instantiate(Bullet, 
					            new Vector3(FirePoint[0].position.x,  PlaneMaster.Player.transform.position.y,  FirePoint[0].position.z),
					            fireRotation);
					yield return new WaitForSeconds(BulletTime);

				}
			}
		}
		else
		{
			if (IsPlayer)
			{
				
				for(int i=0;i<BulletCount;i++)
				{
					if(PlaneMaster.Player == null)
						yield break;
					GameObject bullet=(GameObject)Instantiate(Bullet, 
					                                        new Vector3(FirePoint[1].position.x,  PlaneMaster.Player.transform.position.y, FirePoint[1].position.z),
					                                        fireRotation);
					
					bullet.transform.LookAt(PlaneMaster.Player.transform.position);
					
					bullet=(GameObject)Instantiate(Bullet, 
					                             new Vector3(FirePoint[2].position.x, PlaneMaster.Player.transform.position.y, FirePoint[2].position.z),
					                             fireRotation);
					
					
					bullet.transform.LookAt(PlaneMaster.Player.transform.position);
					
					
					yield return new WaitForSeconds(BulletTime);
				}
			}
			else
			{
				for(int i=0;i<BulletCount;i++)
				{				
					if(PlaneMaster.Player == null)
						yield break;
					
					Instantiate(Bullet, 
					            new Vector3(FirePoint[1].position.x,  PlaneMaster.Player.transform.position.y,  FirePoint[1].position.z),
					            fireRotation);
					Instantiate(Bullet, 
					            new Vector3(FirePoint[2].position.x,  PlaneMaster.Player.transform.position.y,  FirePoint[2].position.z),
					            fireRotation);
					yield return new WaitForSeconds(BulletTime);
					
				}
			}
		}

	}
}
