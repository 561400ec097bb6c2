/*
 * Turns one horizontal drag per press into a level change: leftward drags send nextLevel upward,
 * rightward drags preLevel.
 */
using UnityEngine;

public class DragChooseLevel : MonoBehaviour {
	
	bool active=true;

	void OnDrag(Vector2 delta){
		if(active){
			if(delta.x<-5){
				gameObject.SendMessageUpwards("nextLevel");	
				active=false;
			}
			else if(delta.x>5){
				gameObject.SendMessageUpwards("preLevel");
				active=false;	
			}
		}
	}
	
	void OnPress(){
		active=true;
	}
	
}
