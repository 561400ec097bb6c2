using UnityEngine;

public class changeBlood : MonoBehaviour {

	public int a;
	public int b;
	// Use this for initialization
	void Awake () {

		// Runs in Awake so spawners get their health values before they start creating enemies.
		GameObject[] bossPlane = GameObject.FindGameObjectsWithTag("npcCreate");
		
		for(int i = 0;i<bossPlane.Length;i++)
		{
			NPCPlaneCreater sb = bossPlane[i].GetComponent<NPCPlaneCreater>();
			// Objects with the tag but without the component are skipped.
			if(sb)
			{
				sb.blood = a;
			}
		}
		
		
		
		GameObject[] bossPlane1 = GameObject.FindGameObjectsWithTag("npcCreate1");
		
		for(int i = 0;i<bossPlane1.Length;i++)
		{
			CreateNpcTank sb = bossPlane1[i].GetComponent<CreateNpcTank>();
			if(sb)
			{
				sb.tankBlood = b;
			}
		}
		
		
	}
	
	
}
