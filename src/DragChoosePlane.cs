/*
 * Turns a horizontal drag of more than five units into one plane-change message sent up the
 * hierarchy.
 */
using UnityEngine;
public class DragChoosePlane:MonoBehaviour
{
	bool active=true;
	void OnDrag(Vector2 delta)
	{
		if(active)
		{
			if(delta.x<-5)
			{
				gameObject.SendMessageUpwards("nextPlane");
				// Clearing the flag blocks repeat messages during the same drag until OnPress sets
				// it again.
				active=false;
			}
			else if(delta.x>5)
			{
				gameObject.SendMessageUpwards("prePlane");
				active=false;
			}
		}

	}
	void OnPress()
	{
		active=true;
	}
}
