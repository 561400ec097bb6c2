/*
 * Runs a four-stage boss: it moves with the scrolling terrain until a marker cube comes on screen,
 * then lowers the control transform and arms the first group of parts. Each later state plays an
 * animation, arms its group once and moves the body at a speed that starts negative and ramps up
 * during a time window. It also detaches the previous group's body and advances once no member of
 * the group is still tagged "Enemy". When the fourth group clears, awards drop, the fight music
 * ends, the level is over, and the boss keeps moving with explosions.
 */
using UnityEngine;
using System.Collections;

public class level05_Boss02 : MonoBehaviour {
	
	public Transform cube;
	public Transform[] war1 ;
	public Transform war1Body;
	public Transform[] war2 ;
	public Transform war2Body;
	public Transform[] war3 ;
	public Transform war3Body;
	public Transform[] war4 ;
	public Transform war4Body;
	public GameObject[] awardPrefab ;
	public GameObject levelT ;
	
	private CyclicTerrainMove terrainMove;
	private enum BossState
	{
		thisDown,
		NULL,
		controlDown,
		intoScreen,
		war2,
		war3,
		war4,
		war5
		
	}
	private Transform control;
	private Transform thisTransform;
	
	private BossState state ;
	private float stateTime;
	
	private float speed1;
	private float controlSpeed = 3;
	private bool isPlayWarA ;
	
	// Use this for initialization
	void Start () 
	{
		terrainMove = levelT.GetComponent<CyclicTerrainMove>();
		thisTransform = transform;
		// Polls every 0.1 s after 0.5 s and stops once the cube appears.
		InvokeRepeating("isScreen",0.5f,0.1f);
		control = GameObject.FindWithTag("Control").transform;
	}
	
	void isScreen()
	{
		Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(cube.position);
		// Only the vertical screen position is checked.
		if(screenPos.y>0 && screenPos.y <Screen.height)
		{
			state = BossState.controlDown;
			CancelInvoke("isScreen");
			stateTime = 0; 
			GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Master.gameState != GameState.Running) { return; }
		// stateTime keeps growing in every state; each transition resets it to zero.
		stateTime +=Time.deltaTime;	
		switch(state)
		{
		case BossState.thisDown:
			if(terrainMove.startMove)
			{
				thisTransform.Translate(Vector3.forward*-Time.deltaTime*8);//8 = level5 cyc-speed
			}
			break;
		case BossState.controlDown:
			// Lerp clamps its factor, so y is 100 at the start, 60 at 3 s, and stays at 20 from 6
			// s on.
			control.position = new Vector3(control.position.x,Mathf.Lerp(100,20,stateTime/6),control.position.z);
			if(stateTime>6)
			{
				stateTime = 0; 
				state = BossState.intoScreen;
				for(int i = 0 ; i < war1.Length ; i ++)
				{
					war1[i].tag = "Enemy";
				}
			}
			break;
		case BossState.intoScreen:
			if(stateTime < 4)
				speed1 += Time.deltaTime * controlSpeed * 0.25f;
			thisTransform.Translate(Vector3.forward*Time.deltaTime*speed1);
			// The scan stops at the first live member, and only reaching the last index with none
			// live advances the state, so an empty array never advances.
			for(int i = 0 ; i < war1.Length ; i ++)
			{
				if(war1[i].tag == "Enemy")
					break;
				if(i == war1.Length -1)
				{
					stateTime = 0;
					state = BossState.war2;
					// Starts backing at -4.5; adding 3 per second between 4 s and 6.5 s brings it
					// to about +3.
					speed1 = - controlSpeed * 1.5f;
				}
			}
			
			break;
		case BossState.war2:
			if(stateTime < 6.5f && stateTime > 4)
			{
				speed1 += Time.deltaTime * controlSpeed;
			}
			if(stateTime > 5.5)
			{
				// After 5.5 s the first group's body is unparented, so it no longer follows the
				// boss.
				war1Body.parent = null;
			}
			thisTransform.Translate(Vector3.forward*Time.deltaTime*speed1);
			if(!isPlayWarA)
			{
				animation.Play("idle");
				isPlayWarA = true;
				for(int i = 0 ; i < war2.Length ; i ++)
				{
					war2[i].tag = "Enemy";
					war2[i].GetComponent<Attack>().enabled = true;
				}
			}
			for(int i = 0 ; i < war2.Length ; i ++)
			{
				if(war2[i].tag == "Enemy")
					break;
				if(i == war2.Length -1)
				{
					stateTime = 0;
					state = BossState.war3;
					// Starts at -6; the 3 s ramp at 3 per second brings it back to about +3.
					speed1 = - controlSpeed * 2f;
					isPlayWarA = false;
				}
			}
			break;
		case BossState.war3:
			if(stateTime < 7 && stateTime >4)
				speed1 += Time.deltaTime * controlSpeed;
			if(stateTime >6)
			{
				war2Body.parent = null;
			}
			thisTransform.Translate(Vector3.forward*Time.deltaTime*speed1);
			if(!isPlayWarA)
			{
				animation.Play("idle0");
				isPlayWarA = true;
				for(int i = 0 ; i < war3.Length ; i ++)
				{
					war3[i].tag = "Enemy";
					war3[i].GetComponent<Attack>().enabled = true;
				}
				
			}
			for(int i = 0 ; i < war3.Length ; i ++)
			{
				if(war3[i].tag == "Enemy")
					break;
				if(i == war3.Length -1)
				{
					stateTime = 0;
					state = BossState.war4;
					speed1 = - controlSpeed * 2f;
					isPlayWarA = false;
				}
				
			}
			break;
		case BossState.war4:
			if(stateTime < 7.1f && stateTime >4.1f)
				speed1 += Time.deltaTime * controlSpeed;
			if(stateTime >6)
			{
				war3Body.parent = null;
			}
			thisTransform.Translate(Vector3.forward*Time.deltaTime*speed1);
			if(!isPlayWarA)
			{
				animation.Play("idle1");
				isPlayWarA = true;
				for(int i = 0 ; i < war4.Length ; i ++)
				{
					war4[i].tag = "Enemy";
					war4[i].GetComponent<Attack>().enabled = true;
				}
				
			}
			for(int i = 0 ; i < war4.Length ; i ++)
			{
				if(war4[i].tag == "Enemy")
					break;
				if(i == war4.Length -1)
				{
					stateTime = 0;
					state = BossState.war5;
					isPlayWarA = false;
					StartCoroutine("explodeParticlesInstan");
					// Awards scatter ±4 around a point computed from the last group's body.
					Vector3 touchPoint = Attack.CountTarget(war4Body.position,true);
					for(int j = 0 ; j < awardPrefab.Length ; j ++)
					{
						Instantiate(awardPrefab[j],touchPoint+new Vector3(Random.Range(-4f,4f),0,Random.Range(-4f,4f)),Quaternion.identity);
					}
					GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd();
					GameObject.FindWithTag("Manager").SendMessage("LevelOver");
				}
				
			}
			break;
		case BossState.war5:
			if(stateTime < 3 && stateTime >0)
				speed1 += Time.deltaTime * controlSpeed;
			thisTransform.Translate(Vector3.forward*Time.deltaTime*speed1);
			break;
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
		// Explosions are centred on the last group's body, not on the boss root.
		Instantiate(Master.exploed,war4Body.position+new Vector3(Random.Range(-10f,10f)
			,Random.Range(0f,30f),Random.Range(0f,15f)),thisTransform.rotation);
	}
}
