/*
 * Drives a ground defense tower that waits until it scrolls onto the screen, becomes a target by
 * taking the "Enemy" tag, then aims at and shoots the player in one of three patterns chosen by
 * way. chickIsScreen polls visibility, optionally through a two second spin in startRotateF, and
 * iswar then arms the timed patterns. Update turns the tower and starts one firing coroutine at a
 * time, guarded by isStart, which each coroutine clears at the end of its cycle. Shots and drops
 * are placed with a camera-ray shift so they appear at the tower's spot on screen but at the
 * player's height.
 */
using UnityEngine;
using System.Collections;

public class DefenseTower : MonoBehaviour {
	
	public bool dead = false;
	public GameObject exploed;
	public GameObject bullet;
	public GameObject ExplodeSound;
	/// <summary>
	/// Hit points; Start multiplies them by Master.facilityValue, so 20 with a factor of 1.5
	/// becomes 30, and the tower dies only once they fall below zero.
	/// </summary>
	public int blood = 20;
	public Transform[] firePoint = new Transform[2];
	public int bullet_number = 1;
	public float bullet_gap = 2f;
	public float bulletContinuous_gap;
	/// <summary>
	/// Selects the aiming and turning pattern in Update and which coroutine ApplyDamage stops.
	/// </summary>
	public Way way;
	public GameObject[] body;
	public GameObject article;
	public Transform explodePoint;
	public GameObject[] flash;
	public float height = 0.9f;	//屏幕上的高度（屏幕高度百分比）
	public bool isRotate;
	public Transform rotateBody;
	private float rotateTime;
	private bool startRotate;
	
	private Transform myTransform;
	private Transform player;
	private Camera mainCamera;
	/// <summary>
	/// Height of the player above firePoint[0], refreshed every frame once the player is found; the
	/// ray shifts in Update, ApplyDamage and the firing coroutines move points along a camera ray
	/// by this much vertically.
	/// </summary>
	private float Y_world;
	/// <summary>
	/// Set while a firing coroutine runs so Update starts only one; each coroutine clears it at its
	/// end to let the next cycle start.
	/// </summary>
	private bool isStart;
	/// <summary>
	/// Seconds into the current isFlower or pingpang cycle; iswar and the ends of createBullet1 and
	/// createBullet2 reset it to zero.
	/// </summary>
	private float t;
	private bool isWar;
	private EnemyProjection projection;
	private MaterialFlash matFlash;
	
	void Start () {
		myTransform = transform;
		mainCamera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		dead = false;
		// Visibility polling starts after 5 seconds and repeats every half second until
		// chickIsScreen cancels it.
		InvokeRepeating("chickIsScreen",5f,0.5f);
		isStart = false;
		matFlash = GetComponent<MaterialFlash>();
		
		blood = (int)(Master.facilityValue*blood);
		projection = gameObject.AddComponent<EnemyProjection>();
		projection.Init(myTransform,myTransform.localScale);
	}
	
	void Update () {
		switch(Master.gameState){
		case GameState.Running:
			// The arrival spin runs before the Enemy check because the tower is not tagged yet; at
			// 90 degrees per second for just over 2 seconds it turns about 180 degrees.
			if(startRotate){
				rotateTime += Time.deltaTime;
				rotateBody.Rotate(rotateBody.up*Time.deltaTime*90f,Space.World);
				if(rotateTime > 2f){
					startRotate = false;
				}
			}
			// Only a tower that chickIsScreen or startRotateF has tagged Enemy, and that has not
			// died, aims, fires or checks for leaving the screen.
			if(tag == "Enemy" && !dead){
				// The frame that first finds the player only records it and Y_world and returns,
				// so aiming begins on the next frame.
				if(player == false){
					GameObject playerObj = GameObject.FindWithTag("Player");
					if(playerObj == false) return;
					player = playerObj.transform;
					Y_world = player.position.y - firePoint[0].position.y;
					return;
				}else{
					Y_world = player.position.y - firePoint[0].position.y;
					switch(way){
					case Way.ordinary:
						Ray ray = mainCamera.ScreenPointToRay(mainCamera.WorldToScreenPoint(player.position));
						float angle = Vector3.Angle(ray.direction, -Vector3.up);
						// Length along the camera ray that covers a vertical drop of Y_world: with
						// Y_world 3 and the ray 60 degrees from straight down, cos is 0.5 and the
						// length is 6, so aimPos lies where the player appears on screen but at
						// the fire point's height.
						float rayLength = Y_world/Mathf.Cos(angle*(Mathf.PI/180));
						ray.origin = player.position;
						Vector3 aimPos = ray.GetPoint(rayLength);
						
						// Only the yaw eases toward aimPos, at five times the frame time, keeping
						// the tower's pitch and roll.
						myTransform.rotation =  Quaternion.Lerp (myTransform.rotation ,Quaternion.Euler(myTransform.rotation.eulerAngles.x,
						Quaternion.LookRotation(aimPos - myTransform.position).eulerAngles.y,myTransform.rotation.eulerAngles.z), Time.deltaTime * 5f);
						
						// Unlike the other two patterns, ordinary fire does not wait for isWar.
						if(!isStart){
							StartCoroutine("createBullet");
							isStart = true;
						}
						break;
					case Way.isFlower:
						t+=Time.deltaTime;
						if(isWar){
							// Turning 120 degrees per second for the first 3 seconds gives one
							// full turn, matching the twelve shots of createBullet1 spaced 0.25
							// seconds apart.
							if(t>0f && t<=3f){
								myTransform.Rotate(myTransform.up,120f*Time.deltaTime,Space.World);
							}
							if(!isStart){
								StartCoroutine("createBullet1");
								isStart = true;
							}
						}
						break;
					case Way.pingpang:
						t+=Time.deltaTime;
						if(isWar){
							// The speed sin(t*pi/4)*90 over the first 2 seconds sums to 360/pi,
							// about 115 degrees; in the 3 to 5 second window the shifted sine is
							// negative and turns the tower back by the same amount.
							if(t>0f && t<=2f){
								myTransform.Rotate(myTransform.up,Mathf.Sin(t*Mathf.PI*0.25f)*90f*Time.deltaTime,Space.World);
							}
							if(t>3f && t<=5f){
								myTransform.Rotate(myTransform.up,Mathf.Sin((t+1f)*Mathf.PI*0.25f)*90f*Time.deltaTime,Space.World);
							}
							if(!isStart){
								StartCoroutine("createBullet2");
								isStart = true;
							}
						}
						break;
					}
				}
				
				//检测是否离开屏幕
				Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(myTransform.position);
				// The tower is switched off once it lies more than a screen width to the left,
				// beyond twice the width on the right, or more than a tenth of the height below or
				// above the screen.
				if(screenPos.x < -Screen.width || screenPos.x > Screen.width*2 || screenPos.y < Screen.height*-0.1f || screenPos.y > Screen.height + Screen.height*0.1f)
				{
					gameObject.SetActiveRecursively(false);
				}
			}
			break;
		
		case GameState.Pause:
			
			break;
		}
	}
	

	void ApplyDamage(int damage){			//伤害
		// This guard keeps later hits from repeating the death effects.
		if(dead) return;
		blood-=damage;
		// Death stops the hit flash and turns the first material of each body part dark grey.
		if(blood < 0){
			matFlash.StopCoroutine("FlashChange");
			for(int i = 0; i < body.Length; i++){
				body[i].renderer.materials[0].SetColor("_Color",new Color(0.2f,0.2f,0.2f,1f));
			}
			Ray ray = mainCamera.ScreenPointToRay(mainCamera.WorldToScreenPoint(firePoint[0].position));
			float angle = Vector3.Angle(ray.direction, -Vector3.up);
			float rayLength = Y_world/Mathf.Cos(angle*(Mathf.PI/180));
			ray.origin = firePoint[0].position;
			// Moving backward along the ray from the fire point raises the point by Y_world, so
			// the drop appears where the tower is on screen but at the player's height.
			Vector3 dropPos = ray.GetPoint(-rayLength);
			
			if(article != null){
				Instantiate(article,dropPos,Quaternion.identity);
			}
			if(ExplodeSound != null){
				Instantiate(ExplodeSound,explodePoint.position,Quaternion.identity);
			}
			dead = true;
			// Removing the Enemy tag stops Update from aiming and firing.
			tag = "Untagged";
			Instantiate(exploed,explodePoint.position,Quaternion.identity);
			projection.Destroy();
			// The coroutines were started by name, so the same name stops the one this pattern
			// runs.
			switch(way){
			case Way.ordinary:
				StopCoroutine("createBullet");
				break;
			case Way.isFlower:
				StopCoroutine("createBullet1");
				break;
			case Way.pingpang:
				StopCoroutine("createBullet2");
				break;
			}
			for(int i = 0; i < flash.Length; i++){
				flash[i].renderer.enabled = false;
			}
		}else{
			// A hit that leaves blood at zero or above only flashes.
			matFlash.Flash();
		}
	}
	
	//--------------射击-------------------
	public IEnumerator createBullet(){
		// After this initial wait, fires bullet_number volleys, each bullet_gap seconds apart
		// including the 0.1 second muzzle flash, then clears isStart so Update starts the next
		// burst.
		yield return new WaitForSeconds(bulletContinuous_gap);
		for(int j = 0 ; j < bullet_number ;j++){
			// Without a player no bullets spawn, but the flash timing still runs.
			if(player != false){
				Ray ray = mainCamera.ScreenPointToRay(mainCamera.WorldToScreenPoint(firePoint[0].position));
				float angle = Vector3.Angle(ray.direction, -Vector3.up);
				float rayLength = Y_world/Mathf.Cos(angle*(Mathf.PI/180));
				ray.origin = firePoint[0].position;
				Vector3 firePos = ray.GetPoint(-rayLength);
				
				// Bullets from the other fire points copy this bullet's rotation; their positions
				// are raised by the same Y_world, measured from firePoint[0].
				GameObject firstBullet = Instantiate(bullet,firePos,firePoint[0].rotation) as GameObject;
				
				for(int i = 0 ; i < firePoint.Length-1 ; i++){
					ray = mainCamera.ScreenPointToRay(mainCamera.WorldToScreenPoint(firePoint[i+1].position));
					angle = Vector3.Angle(ray.direction, -Vector3.up);
					rayLength = Y_world/Mathf.Cos(angle*(Mathf.PI/180));
					ray.origin = firePoint[i+1].position;
					firePos = ray.GetPoint(-rayLength);
					
					Instantiate(bullet,firePos,firstBullet.transform.rotation);
				}
			}
			for(int i = 0 ; i < flash.Length ; i++){
				flash[i].renderer.enabled = true;
			}
			yield return new WaitForSeconds(0.1f);
			for(int i = 0 ; i < flash.Length ; i++){
				flash[i].renderer.enabled = false;
			}
			yield return new WaitForSeconds(bullet_gap - 0.1f);
		}
		isStart = false;
	}
	
	//检测是否在屏幕上
	void chickIsScreen(){
		Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(myTransform.position);
		// Visible means inside the screen horizontally and between the bottom and the height
		// fraction vertically, so the default 0.9 leaves out the top tenth.
		if(screenPos.x > 0 && screenPos.x < Screen.width && screenPos.y > 0 && screenPos.y < Screen.height*height){
			if(isRotate){
				// The poll stops as the 2 second spin starts, so the spin starts once.
				CancelInvoke("chickIsScreen");
				StartCoroutine("startRotateF");
				startRotate = true;
			}else{
				CancelInvoke("chickIsScreen");
				tag = "Enemy";
				StartCoroutine("iswar");
			}
		}
	}
	
	//开始运动
	IEnumerator startRotateF(){
		// After the 2 second spin the tower becomes a target and starts the war delay.
		yield return new WaitForSeconds(2f);
		CancelInvoke("chickIsScreen");
		tag = "Enemy";
		StartCoroutine("iswar");
	}
	
	IEnumerator iswar(){
		yield return new WaitForSeconds(1f);
		// One second after becoming a target, isWar arms the isFlower and pingpang patterns, and t
		// restarts so their turn windows begin from zero.
		isWar = true;
		t=0f;
	}
	
	public IEnumerator createBullet1(){				//太阳向日葵射击
		// Bullets take the tower's own rotation, so the twelve shots fan around as it turns.
		for(int j = 0 ; j < 12 ;j++){
			if(player != false){
				Ray ray = mainCamera.ScreenPointToRay(mainCamera.WorldToScreenPoint(firePoint[0].position));
				float angle = Vector3.Angle(ray.direction, -Vector3.up);
				float rayLength = Y_world/Mathf.Cos(angle*(Mathf.PI/180));
				ray.origin = firePoint[0].position;
				Vector3 firePos = ray.GetPoint(-rayLength);
				
				GameObject firstBullet = Instantiate(bullet,firePos,myTransform.rotation) as GameObject;
				
				for(int i = 0 ; i < firePoint.Length-1 ; i++){
					ray = mainCamera.ScreenPointToRay(mainCamera.WorldToScreenPoint(firePoint[i+1].position));
					angle = Vector3.Angle(ray.direction, -Vector3.up);
					rayLength = Y_world/Mathf.Cos(angle*(Mathf.PI/180));
					ray.origin = firePoint[i+1].position;
					firePos = ray.GetPoint(-rayLength);
					
					Instantiate(bullet,firePos,firstBullet.transform.rotation);
				}
			}
			for(int i = 0 ; i < flash.Length ; i++){
				flash[i].renderer.enabled = true;
			}
			yield return new WaitForSeconds(0.1f);
			for(int i = 0 ; i < flash.Length ; i++){
				flash[i].renderer.enabled = false;
			}
			yield return new WaitForSeconds(0.15f);
		}
		// After a 4 second pause, resetting t and isStart starts the next spin and burst together.
		yield return new WaitForSeconds(4f);
		isStart = false;
		t=0f;
	}
	
	public IEnumerator createBullet2(){				//仙人掌射击
		// Two bursts of four shots, 0.55 seconds apart with a one second pause after each, roughly
		// follow the swing out and the swing back.
		for(int j = 0 ; j < 4 ;j++){							//第一次
			if(player != false){
				Ray ray = mainCamera.ScreenPointToRay(mainCamera.WorldToScreenPoint(firePoint[0].position));
				float angle = Vector3.Angle(ray.direction, -Vector3.up);
				float rayLength = Y_world/Mathf.Cos(angle*(Mathf.PI/180));
				ray.origin = firePoint[0].position;
				Vector3 firePos = ray.GetPoint(-rayLength);
				
				GameObject firstBullet = Instantiate(bullet,firePos,myTransform.rotation) as GameObject;
				
				for(int i = 0 ; i < firePoint.Length-1 ; i++){
					ray = mainCamera.ScreenPointToRay(mainCamera.WorldToScreenPoint(firePoint[i+1].position));
					angle = Vector3.Angle(ray.direction, -Vector3.up);
					rayLength = Y_world/Mathf.Cos(angle*(Mathf.PI/180));
					ray.origin = firePoint[i+1].position;
					firePos = ray.GetPoint(-rayLength);
					
					Instantiate(bullet,firePos,firstBullet.transform.rotation);
				}
			}
			for(int i = 0 ; i < flash.Length ; i++){
				flash[i].renderer.enabled = true;
			}
			yield return new WaitForSeconds(0.05f);
			for(int i = 0 ; i < flash.Length ; i++){
				flash[i].renderer.enabled = false;
			}
			yield return new WaitForSeconds(0.5f);
		}
		yield return new WaitForSeconds(1f);
		for(int j = 0 ; j < 4 ;j++){							//第二次
			if(player != false){
				Ray ray = mainCamera.ScreenPointToRay(mainCamera.WorldToScreenPoint(firePoint[0].position));
				float angle = Vector3.Angle(ray.direction, -Vector3.up);
				float rayLength = Y_world/Mathf.Cos(angle*(Mathf.PI/180));
				ray.origin = firePoint[0].position;
				Vector3 firePos = ray.GetPoint(-rayLength);
				
				GameObject firstBullet = Instantiate(bullet,firePos,myTransform.rotation) as GameObject;
				
				for(int i = 0 ; i < firePoint.Length-1 ; i++){
					ray = mainCamera.ScreenPointToRay(mainCamera.WorldToScreenPoint(firePoint[i+1].position));
					angle = Vector3.Angle(ray.direction, -Vector3.up);
					rayLength = Y_world/Mathf.Cos(angle*(Mathf.PI/180));
					ray.origin = firePoint[i+1].position;
					firePos = ray.GetPoint(-rayLength);
					
					Instantiate(bullet,firePos,firstBullet.transform.rotation);
				}
			}
			for(int i = 0 ; i < flash.Length ; i++){
				flash[i].renderer.enabled = true;
			}
			yield return new WaitForSeconds(0.05f);
			for(int i = 0 ; i < flash.Length ; i++){
				flash[i].renderer.enabled = false;
			}
			yield return new WaitForSeconds(0.5f);
		}
		yield return new WaitForSeconds(1f);
		// Resetting t together with isStart restarts the swing along with the next pair of bursts.
		isStart = false;
		t=0f;
	}
}
