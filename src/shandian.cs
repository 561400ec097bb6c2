/*
 * While the game is running, the countdown in countTime switches the renderer on for renderTime
 * seconds and off for noRenderTime seconds. A Player collider entering the trigger while it is
 * shown spawns flashLighting at the player's position and applies damage.
 */
using UnityEngine;

public class shandian : MonoBehaviour {
	
	public float countTime;
	public GameObject flashLighting;
	
	public float renderTime = 1;
	public float noRenderTime = 1;
	bool render = true;
	// Update is called once per frame
	void Update () {
		switch (Master.gameState) {
		case GameState.Running:
			countTime -= Time.deltaTime;
			if(render){
				if(countTime<0){
					countTime = noRenderTime;
					render = false;
					renderer.enabled = false;
				}
			}
			else{
				if(countTime<0){
					countTime = renderTime;
					render = true;
					renderer.enabled = true;
				}
			}
			break;

			
		default:
			break;
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "Player"&&render){
			Instantiate(flashLighting,other.transform.position,Quaternion.identity);
			// Damage is 20% of MAXHEALTH truncated to int, e.g. MAXHEALTH 99 gives 19.8, applied
			// as 19.
			PlaneMaster.ApplyDamage((int)(PlaneMaster.MAXHEALTH*0.2f));
		}
	}
}
