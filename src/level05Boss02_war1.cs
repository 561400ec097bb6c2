/*
 * Makes a turret that spins its tower and fires from every fire point while tagged "Enemy". Each
 * hit flashes the material; once blood falls below zero it switches to the broken texture, spawns
 * an explosion and drops the tag, which stops both the spin and the firing.
 */
using UnityEngine;
using System.Collections;

public class level05Boss02_war1 : MonoBehaviour {

	public Transform tower;
	public Texture tex;
	public Transform[] firePoint;
	public GameObject bullet;
	public float bulletTime = 0.1f;
	public float speed = 40;
	public GameObject explode;
	public GameObject explodeSound;
	public int blood = 200;
	
	private bool isStart;
	private MaterialFlash matF;
	// Use this for initialization
	void Start () 
	{
		matF = gameObject.GetComponent<MaterialFlash>();
	}
	
	void ApplyDamage (int damage)
	{
		matF.Flash();
		blood -= damage;
		// The check is strictly below zero, so 200 blood needs more than 200 damage.
		if(blood < 0)
		{
			tower.renderer.material.mainTexture = tex;
			Instantiate(explode,transform.position,Quaternion.identity);
			Instantiate(explodeSound,transform.position,Quaternion.identity);
			tag = "Untagged";
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Master.gameState != GameState.Running) { return; }
		if(tag == "Enemy")
		{
			tower.Rotate(Vector3.up,speed*Time.deltaTime);
			if(!isStart)
			{
				StartCoroutine("createBullet");
				isStart = true;
			}
		}
			
	}
	
	/// <summary>
	/// isStart lets only one volley run at a time, so a volley fires every bulletTime seconds.
	/// </summary>
	IEnumerator createBullet()
	{
		yield return new WaitForSeconds(bulletTime);
		for(int i = 0 ; i < firePoint.Length ; i ++)
		{
			Instantiate(bullet,CountTarget(firePoint[i].position),firePoint[i].rotation);
		}
		isStart = false;
	}
	
	/// <summary>
	/// Slides the spawn point along the camera ray through firePoint until it reaches the player's
	/// height. With the player 10 units lower and the ray pointing straight down, distance is -10
	/// and GetPoint(10) gives a point 10 units lower.
	/// </summary>
	public Vector3 CountTarget(Vector3 firePoint)
	{
		if(PlaneMaster.Player == null)
		{
			return firePoint;
		}
		float distanceY = PlaneMaster.Player.transform.position.y - firePoint.y;
		Ray ray = Camera.mainCamera.ScreenPointToRay(Camera.mainCamera.WorldToScreenPoint(firePoint));
		float angle = Vector3.Angle(ray.direction,-Vector3.up);
		
		float distance = distanceY / Mathf.Cos(angle*Mathf.Deg2Rad);
		
		ray.origin = firePoint;
		return ray.GetPoint(-distance);
	}
}
