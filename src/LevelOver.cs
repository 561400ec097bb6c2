/*
 * Starting 40 seconds in, checks every 2 seconds whether this object is below the screen's top
 * edge; the first time it is, checking stops and LevelOver is sent to the Manager-tagged object.
 */
using UnityEngine;

public class LevelOver : MonoBehaviour {
	private Transform thisTransform;
	
	void Start () {
		thisTransform = transform;
		InvokeRepeating("InScreen",40f,2f);
	}
	void InScreen ()
	{
		if(Camera.main.WorldToScreenPoint(thisTransform.position).y < Screen.height)
		{
			CancelInvoke("InScreen");
			GameObject.FindWithTag("Manager").SendMessage("LevelOver");
		}
	}
}
