using UnityEngine;
using System.Collections;

/// <summary>
/// Level trigger that checks every 0.5 s. Once its screen y is inside the screen, it makes the
/// camera climb exactly once.
/// </summary>
public class ControlUp : MonoBehaviour {
	Transform thisTransform;
	
	PowerType temp;
	
	void Start () {
		thisTransform = transform;
		InvokeRepeating("isScreen", 0.5f, 0.5f);
	}
	
	void isScreen(){
		Vector3 ToPos = Camera.mainCamera.WorldToScreenPoint(thisTransform.position);
		if(ToPos.y > 0 && ToPos.y < Screen.height){
			GameObject.FindWithTag("Control").SendMessage("ControlUp");
			CancelInvoke("isScreen");
			StartCoroutine("powerChange");
		}
	}
	
	/// <summary>
	/// Suspends the player's power type for the 4-second climb, then restores it and removes this
	/// trigger.
	/// </summary>
	IEnumerator powerChange(){
		temp = PlaneMaster.powerType;
		PlaneMaster.powerType = PowerType.NULL;
		yield return new WaitForSeconds(4);
		PlaneMaster.powerType = temp;
		
		Destroy(gameObject);
	}
}
