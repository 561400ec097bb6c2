/*
 * Polls twice a second until the object is vertically on screen, then sends ControlDown to the
 * object tagged "Control". It then clears PlaneMaster.powerType for four seconds, restores the
 * saved value and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class ControlDown : MonoBehaviour {
	Transform thisTransform;
	
	PowerType savedPowerType;
	
	void Start () {
		thisTransform = transform;
		InvokeRepeating("isScreen", 0.5f, 0.5f);
	}
	
	void isScreen(){
		Vector3 screenPoint = Camera.mainCamera.WorldToScreenPoint(thisTransform.position);
		if(screenPoint.y > 0 && screenPoint.y < Screen.height){
			GameObject.FindWithTag("Control").SendMessage("ControlDown");
			CancelInvoke("isScreen");
			StartCoroutine("powerChange");
		}
	}
	
	IEnumerator powerChange(){
		savedPowerType = PlaneMaster.powerType;
		PlaneMaster.powerType = PowerType.NULL;
		yield return new WaitForSeconds(4);
		PlaneMaster.powerType = savedPowerType;
		
		Destroy(gameObject);
	}
}
