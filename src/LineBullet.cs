/*
 * Moves a pooled bullet forward each physics step while the game is Running. It damages the first
 * enemy seen along the camera ray through it and returns to BulletMaster's pool on a hit or once
 * off screen.
 */
using UnityEngine;

public class LineBullet : MonoBehaviour
{
	public float speed = 150;
	public int damage = 5;
	
	private Vector3 viewportPoint;
	private Transform thisTransform;
	
	public Transform ParticleFlash;
	private Transform _camera;

	public float speedUp;


	// Use this for initialization
	void Start () 
	{
		thisTransform = transform;
		_camera = Camera.mainCamera.transform;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		if(Master.gameState != GameState.Running)
			return;

		rayTest ();
		
		// From BulletLevel 4 the speed becomes speed*(1+speedUp): 150 with speedUp 0.5 gives 225
		// units per second.
		if(PlaneMaster.BulletLevel >= 4)
		{
			thisTransform.Translate(thisTransform.forward*(speed + speed*speedUp)*Time.deltaTime, Space.World);
		}
		else
		{
			thisTransform.Translate(thisTransform.forward*speed*Time.deltaTime, Space.World);
		}
		
		viewportPoint = Camera.mainCamera.WorldToViewportPoint(thisTransform.position);
		// Leaves a margin of 0.1 at the sides and top but none below.
		if (viewportPoint.y > 1.1f || viewportPoint.y < 0 || viewportPoint.x < -0.1f || viewportPoint.x >1.1f)
		{
			BulletMaster.ReturnToPool(gameObject);
		}
			
		
	}

	RaycastHit hit;
	void rayTest()
	{
		if(_camera == null)
		{
			_camera = Camera.mainCamera.transform;
		}


		// Casting from the camera through the bullet tests what lies behind it on screen, not the
		// bullet's own path.
		if(Physics.Raycast(_camera.position,thisTransform.position - _camera.position, out hit, 1000 , 256 + 2048)){
			if(hit.collider.tag == "Enemy")
			{
				hit.transform.gameObject.SendMessage("ApplyDamage", PlaneMaster.getDamage() + PlaneMaster.Power);
				if(ParticleFlash && QualitySetting.GameQuality > 1)
				{
					Instantiate(ParticleFlash, hit.point, Quaternion.identity);
				}
				BulletMaster.ReturnToPool(gameObject);
			}}

	}
}
