/*
 * An enemy missile that snaps its heading toward the player each frame for the first DestroyTime
 * seconds, then flies straight on. It is removed on leaving the screen or touching the player, and
 * applies no damage itself.
 */
using UnityEngine;

public class Guided : MonoBehaviour {
	//造成的伤害
	public int Demage = 5;
	//追踪速度
	public float bulletSpeed = 100f;
	//计时
	private float time;
	//停止追踪的时间
	public float DestroyTime = 10;
	
	private Transform _thisTransform;

	void Start () {
		_thisTransform =transform;
	}

	void Update () {
		if (Master.gameState != GameState.Running)
			return;
			time+=Time.deltaTime;
			//停止追踪角色
            if (time <= DestroyTime && PlaneMaster.Player != null)
			{
                _thisTransform.LookAt(PlaneMaster.Player.transform.position);				
			} 
			_thisTransform.Translate(Vector3.forward*Time.deltaTime*bulletSpeed);
			//摧毁子弹
		Vector3 screenPoint = Camera.mainCamera.WorldToScreenPoint(_thisTransform.position);
		if(screenPoint.x<0 ||screenPoint.y<0||
		screenPoint.x>Screen.width||screenPoint.y>Screen.height)
		{
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			Destroy(gameObject);
		}
	}

}
