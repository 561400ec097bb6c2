/*
 * On wake, sets blood to a on each NPCPlaneCreater found on active objects tagged npcCreate, and
 * tankBlood to b on each CreateNpcTank on active objects tagged npcCreate1. Objects without the
 * component are skipped.
 */
using UnityEngine;

public class changeBlood : MonoBehaviour {

	public int a;
	public int b;
	// Use this for initialization
	void Awake () {

		GameObject[] planeCreaters = GameObject.FindGameObjectsWithTag("npcCreate");
		
		for(int i = 0;i<planeCreaters.Length;i++)
		{
			NPCPlaneCreater planeCreater = planeCreaters[i].GetComponent<NPCPlaneCreater>();
			if(planeCreater)
			{
				planeCreater.blood = a;
			}
		}
		
		
		
		GameObject[] tankCreaters = GameObject.FindGameObjectsWithTag("npcCreate1");
		
		for(int i = 0;i<tankCreaters.Length;i++)
		{
			CreateNpcTank tankCreater = tankCreaters[i].GetComponent<CreateNpcTank>();
			if(tankCreater)
			{
				tankCreater.tankBlood = b;
			}
		}
		
		
	}
	
	
}
