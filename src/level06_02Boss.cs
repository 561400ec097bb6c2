/*
 * Controls a boss that waits until a half-second screen check finds it in the lower half of the
 * screen. It then stops the player's forward movement, rises out of the terrain and fights two
 * waves of parts, war1 then war2. countTime is reset at each state change and drives the rise, the
 * braking and the sway. A wave ends when no part in it is still tagged "Enemy". After war2 the
 * boss explodes, drops awards and ends the level, then spins and falls until it is destroyed three
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class level06_02Boss : MonoBehaviour {
	public GameObject dixing;
	public Transform[] war1;
	public Transform[] war2;
	public GameObject[] awardPrefab;	//奖励道具

	private Transform thisTransform;
	private enum BossState{ready,up,war1,war2,dead};
	/// <summary>
	/// Starts at ready, which has no case, so Update only adds to countTime until isScreen switches
	/// to up.
	/// </summary>
	private BossState state;
	private bool isOpen;
	private float countTime;
	private bool isAtt;
	
	void Start () {
		thisTransform = transform;
		InvokeRepeating("isScreen",0.1f,0.5f);
	}

	void Update () {
		GameState gs=Master.gameState;
		if(gs!=GameState.Running)
		{
			return;
		}

		countTime += Time.deltaTime;
		switch(state){
		case BossState.up:
			// Plays the terrain's open animation once, within the first half second of the rise.
			if(countTime > 0 && countTime < 0.5f && !isOpen)
			{
				dixing.animation.wrapMode = WrapMode.Once;
				dixing.animation.Play("open");
				isOpen = true;
			}
			// Mathf.Lerp clamps t, so y stays at -110 until countTime 3, is -22.5 at 6 and stays
			// at 65 from 9 on.
			thisTransform.position = new Vector3(thisTransform.position.x,Mathf.Lerp(-110,65,countTime/6-0.5f),thisTransform.position.z);
			// Moves backward along its own forward axis at speed1.
			thisTransform.Translate(thisTransform.forward*-speed1*Time.deltaTime,Space.World);
			if(countTime > 12 && countTime < 14)
			{
				// Over the two seconds from 12 to 14, 3.25 per second is removed, taking speed1
				// from 6.5 to about 0.
				speed1 -= Time.deltaTime*6.5f/2;
			}
			if(countTime > 14){
				countTime = 0;
				state = BossState.war1;
			}
			break;
		case BossState.war1:
			thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation,Quaternion.identity*Quaternion.Euler(0,0,-5*Mathf.Cos(countTime*1.5f)),Time.deltaTime);
			if(!isAtt)
			{
				isAtt = true;
				for(var i = 0; i < war1.Length; i++){
					war1[i].tag = "Enemy";
					war1[i].GetComponent<Attack>().enabled = true;
				}
			}
			// Breaks at the first part still tagged "Enemy"; reaching the last index means none is
			// left, so the next stage starts.
			for(var i = 0; i < war1.Length;i++){
				if(war1[i].tag == "Enemy") break;
				if(i == war1.Length-1)
				{
					state = BossState.war2;
					countTime = 0;
					isAtt = false;
				}
			}
			break;
		case BossState.war2:
			// The cosine of countTime drives a side-to-side drift of up to 6 units per second and
			// a tilt of up to 5 degrees.
			var cos = Mathf.Cos(countTime/1.5f);
			thisTransform.Translate(new Vector3(-6*cos,0,0)*Time.deltaTime,Space.World);
			thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation,Quaternion.identity*Quaternion.Euler(0,0,-5*cos),Time.deltaTime);
			if(!isAtt)
			{
				isAtt = true;
				for(var i = 0; i < war2.Length; i++){
					war2[i].tag = "Enemy";
					war2[i].GetComponent<Attack>().enabled = true;
				}
			}
			for(var i = 0; i < war2.Length;i++){
				if(war2[i].tag == "Enemy") break;
				if(i == war2.Length-1)
				{
					state = BossState.dead;
					countTime = 0;
					isAtt = false;

					StartCoroutine("explodeParticlesInstan");
					Vector3 awardPos = Attack.CountTarget(thisTransform.position,true);
					for(var j=0;j<awardPrefab.Length;j++)
					{
						Instantiate(awardPrefab[j],awardPos+new Vector3(Random.Range(-4f,4f),0,Random.Range(-4f,4f)),Quaternion.identity);
					}
					GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd();
					GameObject.FindWithTag("Manager").SendMessage("LevelOver");
				}
			}
			break;
		case BossState.dead:
			// G grows by 0.2 every frame, so the fall speeds up while the wreck drifts along x and
			// spins 25 degrees per second.
			thisTransform.Translate(new Vector3(10,-(G+=0.2f),0)*Time.deltaTime,Space.World);
			thisTransform.Rotate(new Vector3(0,Time.deltaTime*25,0),Space.World);
			if(countTime > 3){
				Destroy(gameObject);
			}
			break;
		}
	}

	IEnumerator explodeParticlesInstan() {
		InvokeRepeating("explodeParticlesInstan1",0.1f,0.05f);
		yield return new WaitForSeconds(2.5f);
		CancelInvoke("explodeParticlesInstan1");
	}
	
	void explodeParticlesInstan1()
	{ 
		Instantiate(Master.exploed, thisTransform.position+new Vector3(Random.Range(-10f, 10f),Random.Range(0f, 30f),Random.Range(0f, 15f)), thisTransform.rotation);
	}

	/// <summary>
	/// Backward rise speed, brought to about zero near the end of up.
	/// </summary>
	private float speed1 = 6.5f;
	private float G = 0;

	private void isScreen()
	{
		var screenPos = Camera.mainCamera.WorldToScreenPoint(thisTransform.position);
		// Screen y between 0 and half the screen height; once this is met the check is cancelled,
		// so it fires only once.
		if(screenPos.y > 0 && screenPos.y < Screen.height*0.5f)
		{
			state = BossState.up;
			countTime = 0;
			CancelInvoke("isScreen");
			GameObject.FindWithTag("Control").GetComponent<Control>().ForwardSpeed = 0;
			GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();
		}
	}
}
