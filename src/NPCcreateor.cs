using UnityEngine;


public class NPCcreateor : MonoBehaviour 
{
	public GameObject	plane;
	public PLANEPATH path;
	
	private Transform	thisTransform;
	
	private bool isTriggerEnter;
	
	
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
			// Only the collider tagged "Control" starts the spawn, and isTriggerEnter makes sure
			// it happens only once.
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
		if(!plane)
		{
			return;
		}
		
		// Destroy takes effect at the end of the frame, so thisTransform can still be read below
		// for the spawn positions.
		Destroy(gameObject);

		// Each path puts the plane at a fixed offset and angle from this point and passes on path,
		// blood and leaveTime. A path with no case here spawns nothing.
		switch(path)
		{
		
		// 正向
		case PLANEPATH.ABOVE:
			GameObject temp = (GameObject)Instantiate(plane,thisTransform.position + new Vector3(0,0,15), Quaternion.identity * Quaternion.Euler(0,180,0));
			planeControl script = temp.GetComponent<planeControl>();
			script.path = PLANEPATH.ABOVE;
			script.blood = blood;
			script.leaveTime = leaveTime;
			break;
			
		// 向左
		case PLANEPATH.LEfT:
			// Side entries start 63 units across and 50 back, banked 50 degrees toward the centre.
			// The "1" variants use the same placement and differ only in the path they hand on.
			GameObject temp1 = (GameObject)Instantiate(plane,thisTransform.position + new Vector3(-63,0,-50), Quaternion.identity * Quaternion.Euler(0,20,50));
			planeControl script1 = temp1.GetComponent<planeControl>();
			script1.path = PLANEPATH.LEfT; 
			script1.blood = blood;
			script1.leaveTime = leaveTime;
			break;

        case PLANEPATH.LEfT1:
            GameObject temp10 = (GameObject)Instantiate(plane, thisTransform.position + new Vector3(-63, 0, -50), Quaternion.identity * Quaternion.Euler(0, 20, 50));
            planeControl script10 = temp10.GetComponent<planeControl>();
            script10.path = PLANEPATH.LEfT1;
            script10.blood = blood;
            script10.leaveTime = leaveTime;
            break;

		//向右
		case PLANEPATH.RIGHT:
			GameObject temp2 = (GameObject)Instantiate(plane,thisTransform.position + new Vector3(63,0,-50), Quaternion.identity * Quaternion.Euler(0,-20,-50));
			planeControl script2 = temp2.GetComponent<planeControl>();
			script2.path = PLANEPATH.RIGHT; 
			script2.blood = blood;
			script2.leaveTime = leaveTime;
			break;

        case PLANEPATH.RIGHT1:
            GameObject temp20 = (GameObject)Instantiate(plane, thisTransform.position + new Vector3(63, 0, -50), Quaternion.identity * Quaternion.Euler(0, -20, -50));
            planeControl script20 = temp20.GetComponent<planeControl>();
            script20.path = PLANEPATH.RIGHT1;
            script20.blood = blood;
            script20.leaveTime = leaveTime;
            break;

        // 向下
		case PLANEPATH.BELOW:
			// BELOW spawns three planes at x offsets of 0, 10 and -10, all 30 units up and 50
			// back, pitched 28 degrees.
			GameObject temp3 = (GameObject)Instantiate(plane,thisTransform.position + new Vector3(0,30,-50), Quaternion.identity * Quaternion.Euler(28,0,0));
			planeControl script3 = temp3.GetComponent<planeControl>();
			script3.path = PLANEPATH.BELOW; 
			script3.blood = blood;
			script3.leaveTime = leaveTime;
			
			
			temp3 = (GameObject)Instantiate(plane,thisTransform.position + new Vector3(10,30,-50), Quaternion.identity * Quaternion.Euler(28,0,0));
			script3 = temp3.GetComponent<planeControl>();
			script3.path = PLANEPATH.BELOW; 
			script3.blood = blood;
			script3.leaveTime = leaveTime;
			
			
			temp3 = (GameObject)Instantiate(plane,thisTransform.position + new Vector3(-10,30,-50), Quaternion.identity * Quaternion.Euler(28,0,0));
			script3 = temp3.GetComponent<planeControl>();
			script3.path = PLANEPATH.BELOW; 
			script3.blood = blood;
			script3.leaveTime = leaveTime;			
			break;
		}
		
	}


}
