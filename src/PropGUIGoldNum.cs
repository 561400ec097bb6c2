/*
 * Floats a yellow number near the player's screen position and destroys its object after
 * DestroyTimes seconds. Outside the GameRun state it neither draws nor ages.
 */
using UnityEngine;

public class PropGUIGoldNum : MonoBehaviour {
	public float DestroyTimes=1;
	private float elapsed=0;
	private Vector3 point;
	public int	Num;
	private Transform player;
	public Font font;
	GUIStyle _fontStyle;
		// Use this for initialization
	void Start () {
		_fontStyle=new GUIStyle();
		_fontStyle.font=font;
		_fontStyle.normal.textColor=Color.yellow;
		// Negative infinity marks the point as unset. Drift keeps it infinite, so the first OnGUI
		// still projects the player and adds up to 20 pixels of jitter.
		point=new Vector3(0,float.NegativeInfinity,0);
		player=GameObject.FindWithTag("Player").transform;
	}
	
	void OnGUI(){
		if(UIManager.UIStated!=UIState.GameRun)
			return;
		if(player!=null){
			if(point.y<0 ){
				point= Camera.mainCamera.WorldToScreenPoint(player.position);
				point=new Vector3(point.x+Random.Range(-20f,20f),point.y+Random.Range(-20f,20f),0);
			}
			// GUI y grows downward, so the screen y is flipped, and a rising point.y moves the
			// label up.
			GUI.Label(new Rect(point.x,Screen.height-point.y,Screen.width*0.1f,Screen.height*0.1f),Num.ToString(),_fontStyle);
		}else{
			GUI.Label(new Rect(Screen.width*0.5f,Screen.height*0.5f,Screen.width*0.1f,Screen.height*0.1f),Num.ToString(),_fontStyle);
		}
		
		
	}
	// Update is called once per frame
	void Update () {
		
		
		if(UIManager.UIStated!=UIState.GameRun)
			return;
		elapsed+=Time.deltaTime;
		
		point=new Vector3(point.x+Time.deltaTime*10,point.y+Time.deltaTime*10,0);
		if(elapsed>DestroyTimes)
			DestroyObject(gameObject);
	}
}
