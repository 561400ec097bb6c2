/*
 * A one-shot spawner: the first time a collider tagged "Control" enters its trigger,
 * OnTriggerEnter requests CreatPlane by name and sets isTriggerEnter so later entries do nothing.
 * CreatPlane removes the spawner and instantiates the plane prefab at an offset and rotation
 * chosen by path. It copies path, blood and leaveTime onto the planeControl of each plane it
 * spawns.
 */
using UnityEngine;


public class NPCcreateor : MonoBehaviour 
{
	public GameObject	plane;
	/// <summary>
	/// Selects the spawn offset, rotation and plane count in CreatPlane; a value the switch does
	/// not match spawns nothing, but the spawner is still destroyed.
	/// </summary>
	public PLANEPATH path;
	
	private Transform	thisTransform;
	
	/// <summary>
	/// Set on the first matching trigger, so one spawner never spawns twice even if several
	/// "Control" colliders pass through it.
	/// </summary>
	private bool isTriggerEnter;
	
	
	/// <summary>
	/// Copied unchanged onto every spawned plane, including each of the three in the BELOW case.
	/// </summary>
	public int blood = 50;
	
	
	
	public float leaveTime = 30;
	

	void Start () 
	
	{
		thisTransform = transform;	
	}
	
	void OnTriggerEnter(Collider other) 
	{
		
		if (!isTriggerEnter) 
		{
			if(other.tag == "Control")
			{
				StartCoroutine("CreatPlane");
				isTriggerEnter=true;
			}
			
		}
	}
	
	// 创建飞机
	void CreatPlane()
	{
		// Returning here comes before Destroy, so without a prefab the spawner stays in the scene,
		// and isTriggerEnter is already set, so it will not try again.
		if(!plane)
		{
			return;
		}
		
		// Unity's Destroy only takes effect at the end of the frame, so thisTransform and the
		// instantiations below still work in this call.
		Destroy(gameObject);

		switch(path)
		{
		
		// 正向
		case PLANEPATH.ABOVE:
			// With the spawner at (0,0,0), this plane appears at (0,0,15), turned 180 degrees
			// about Y so it faces back toward -Z.
			GameObject abovePlane = (GameObject)Instantiate(plane,thisTransform.position + new Vector3(0,0,15), Quaternion.identity * Quaternion.Euler(0,180,0));
			planeControl aboveControl = abovePlane.GetComponent<planeControl>();
			aboveControl.path = PLANEPATH.ABOVE;
			aboveControl.blood = blood;
			aboveControl.leaveTime = leaveTime;
			break;
			
		// 向左
		case PLANEPATH.LEfT:
			GameObject leftPlane = (GameObject)Instantiate(plane,thisTransform.position + new Vector3(-63,0,-50), Quaternion.identity * Quaternion.Euler(0,20,50));
			planeControl leftControl = leftPlane.GetComponent<planeControl>();
			leftControl.path = PLANEPATH.LEfT; 
			leftControl.blood = blood;
			leftControl.leaveTime = leaveTime;
			break;

        case PLANEPATH.LEfT1:
            // Same offset and rotation as LEfT; only the path value handed to planeControl
            // differs.
            GameObject left1Plane = (GameObject)Instantiate(plane, thisTransform.position + new Vector3(-63, 0, -50), Quaternion.identity * Quaternion.Euler(0, 20, 50));
            planeControl left1Control = left1Plane.GetComponent<planeControl>();
            left1Control.path = PLANEPATH.LEfT1;
            left1Control.blood = blood;
            left1Control.leaveTime = leaveTime;
            break;

		//向右
		case PLANEPATH.RIGHT:
			// Mirror of LEfT: the X offset becomes +63 and the yaw and roll change sign.
			GameObject rightPlane = (GameObject)Instantiate(plane,thisTransform.position + new Vector3(63,0,-50), Quaternion.identity * Quaternion.Euler(0,-20,-50));
			planeControl rightControl = rightPlane.GetComponent<planeControl>();
			rightControl.path = PLANEPATH.RIGHT; 
			rightControl.blood = blood;
			rightControl.leaveTime = leaveTime;
			break;

        case PLANEPATH.RIGHT1:
            GameObject right1Plane = (GameObject)Instantiate(plane, thisTransform.position + new Vector3(63, 0, -50), Quaternion.identity * Quaternion.Euler(0, -20, -50));
            planeControl right1Control = right1Plane.GetComponent<planeControl>();
            right1Control.path = PLANEPATH.RIGHT1;
            right1Control.blood = blood;
            right1Control.leaveTime = leaveTime;
            break;

        // 向下
		case PLANEPATH.BELOW:
			// BELOW spawns three planes, at X offsets 0, +10 and -10, each 30 up and 50 back, all
			// pitched 28 degrees.
			GameObject belowPlane = (GameObject)Instantiate(plane,thisTransform.position + new Vector3(0,30,-50), Quaternion.identity * Quaternion.Euler(28,0,0));
			planeControl belowControl = belowPlane.GetComponent<planeControl>();
			belowControl.path = PLANEPATH.BELOW; 
			belowControl.blood = blood;
			belowControl.leaveTime = leaveTime;
			
			
			belowPlane = (GameObject)Instantiate(plane,thisTransform.position + new Vector3(10,30,-50), Quaternion.identity * Quaternion.Euler(28,0,0));
			belowControl = belowPlane.GetComponent<planeControl>();
			belowControl.path = PLANEPATH.BELOW; 
			belowControl.blood = blood;
			belowControl.leaveTime = leaveTime;
			
			
			belowPlane = (GameObject)Instantiate(plane,thisTransform.position + new Vector3(-10,30,-50), Quaternion.identity * Quaternion.Euler(28,0,0));
			belowControl = belowPlane.GetComponent<planeControl>();
			belowControl.path = PLANEPATH.BELOW; 
			belowControl.blood = blood;
			belowControl.leaveTime = leaveTime;			
			break;
		}
		
	}


}
