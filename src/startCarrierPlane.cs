/*
 * Activates a group of waiting carrier planes once this marker scrolls into view. Starting 1 s
 * after Start, it checks every 0.5 s whether its screen y is inside the screen. It then enables
 * each plane, sets its isActivity and destroys itself.
 */
using UnityEngine;

public class startCarrierPlane : MonoBehaviour 
{
	public GameObject[] planes;
	private CarrierPlane[] carrierPlane;
	
	private Transform thisTransform;
	
	void Awake()
	{
		carrierPlane = new CarrierPlane[planes.Length];
		for(int i=0; i<planes.Length; i++)
		{
			// Every plane needs a CarrierPlane, or setting isActivity in isScreen fails on the
			// null entry.
			carrierPlane[i] = planes[i].GetComponent<CarrierPlane>();
		}
		
		thisTransform = transform;
	}
	
	void Start()
	{
		InvokeRepeating("isScreen",1,0.5f);
	}
	
	void isScreen()
	{
		Vector3 screenPoint = Camera.mainCamera.WorldToScreenPoint(thisTransform.position);
		// Only the vertical position is tested; the horizontal position is ignored.
		if(screenPoint.y > 0 && screenPoint.y < Screen.height)
		{
			
			for(int i=0; i<carrierPlane.Length; i++)
			{
				planes[i].SetActiveRecursively(true);
				
				carrierPlane[i].isActivity = true;
			}
			
			CancelInvoke("isScreen");
			
			Destroy(gameObject);
		}
	}
}
