/*
 * Draws a laser from this object whose length stops at the nearest enemy along it. Start spawns 40
 * child nodes one unit apart along world z. Every 0.05 s Update has rayTestAll cast from the
 * camera through each node, then set the LineRenderer's far point and texture tiling to match.
 * Show briefly turns the line renderer on through the ShowLaser coroutine.
 */
using UnityEngine;
using System.Collections;

public class LaserContral : MonoBehaviour {

	private LineRenderer lineR;
	
	public bool isShowingLaser = false;
	public static int LaserType = 0;
	
	private Transform _camera;
	
	public Transform ParticleFlash;
	public Transform target;
	public GameObject LaserNode;
	private static int NodeNum = 40;
	private Transform[] laserNodes;
	private float t;

	RaycastHit hit;

	void Start ()
	{
		lineR = GetComponent<LineRenderer>();
		
		laserNodes = new Transform[NodeNum];
		for(int i =0;i<NodeNum;i++)
		{
			laserNodes[i] = ((GameObject)Instantiate(LaserNode, transform.position + new Vector3(0, 0, i+1), Quaternion.identity)).transform;
			laserNodes[i].transform.parent = transform;
		}
	}
	
	void Update () 
	{
		t += Time.deltaTime;
		if(t > 0.05f)
		{
			rayTestAll();
			t = 0;
		}
		
	}
	
	public void Show()
	{
		// The flag blocks a second coroutine while one runs; ShowLaser clears it after its 0.05 s
		// wait.
		if(!isShowingLaser)
		{
			print("ShowLaser");
			StartCoroutine("ShowLaser");
			isShowingLaser = true;
		}
	}
	
	public void SetTarget(Transform newTarget)
	{
		target = newTarget;
	}
	
	IEnumerator ShowLaser()
	{
		print("ShowLaser");
		lineR.renderer.enabled = true;
		
		yield return new WaitForSeconds(0.05f);
		
		lineR.renderer.enabled = false;
		isShowingLaser = false;
	}


	void rayTestAll()
	{
		int selectCount = -1;
		Vector3 point = Vector3.zero;
		if(_camera == null)
		{
			_camera = Camera.mainCamera.transform;
		}
		// Nodes are walked from farthest (index 39) to nearest, so the last enemy hit recorded is
		// the one closest to this object. Mask 256 + 2048 selects layers 8 and 11.
		for(int i =1; i <= NodeNum; i++)
		{
			if(Physics.Raycast(_camera.position,laserNodes[NodeNum-i].position - _camera.position, out hit, 1000 , 256 + 2048)){
			if(hit.collider.tag == "Enemy")
			{
				selectCount = i;
				point = hit.point;
			}}	
		}
		if(selectCount >= 0)
		{

			Vector3 pos = GetProjectionAtPlayerPlane(point);

			// Dividing by lossyScale.z turns the world distance into local units for the line's
			// second point.
			lineR.SetPosition(1, new Vector3(0, 0, Vector3.Distance(pos, transform.position)/(transform.lossyScale.z)));
			
			if(ParticleFlash)
			{
				Transform clone = (Transform)Instantiate(ParticleFlash, pos + Vector3.Normalize(_camera.position - pos), Quaternion.identity);
				clone.particleEmitter.minSize = clone.particleEmitter.maxSize = PlaneMaster.BulletLevel*3;
			}

			// Tiling is the hit length over the default length of 170, so a hit 85 local units
			// away gives 0.5 and the texture keeps its density.
			renderer.material.mainTextureScale = new Vector2(Mathf.Abs(pos.z - transform.position.z)/(transform.lossyScale.z)/170, 1);
		}
		else
		{
			lineR.SetPosition(1, new Vector3(0, 0, 170));
			renderer.material.mainTextureScale = new Vector2(1, 1);
		}
	}

	Vector3 GetProjectionAtPlayerPlane( Vector3 traget)
	{
		
		Ray ray = Camera.mainCamera.ScreenPointToRay(Camera.mainCamera.WorldToScreenPoint(traget));
		float angle = Vector3.Angle(ray.direction, -Vector3.up);
		float height = PlaneMaster.Player.transform.position.y - traget.y;
		// height over cos(angle) is the distance along the camera ray from the target up to the
		// player's height.
		float distance = height/Mathf.Cos(angle*Mathf.PI/180);
		ray.origin = traget;
		return ray.GetPoint(-distance);
	}

	void rayTest()
	{
		
	}
}
