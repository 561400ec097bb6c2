using UnityEngine;

public class NPCManager : MonoBehaviour {

	public static GameObject[] planes = new GameObject[100];
	public static int planesNum = 0;
	private static int prePlane = 0;
	void Start () {
	}
	
	public static void Reset(){
		planesNum = 0;
	}
	
	//找到最近的飞机
	public static GameObject GetNearestPlane(){
		float distance = 0;
		float nearestDistance = 0;
		int nearest = 0;
		// Slot 0 is skipped in the search and returned when no other plane is alive.
		for(int j = 1 ; j < planesNum ; j++){
			if(planes[j]!= false){
				distance = Vector2.Distance(new Vector2(planes[j].transform.position.x,planes[j].transform.position.z),new Vector2(PlaneMaster.Player.transform.position.x,PlaneMaster.Player.transform.position.z));
				// The first live distance seeds the minimum, with its plane; a distance of exactly 0
				// resets the seed.
				if(nearestDistance == 0){
					nearestDistance = distance;
					nearest = j;
				}
				if(distance < nearestDistance){
					nearest = j;
					nearestDistance = distance;
				}
			}
		}
		if(nearest < 0) nearest = 0;
		return planes[nearest];
	}
}
