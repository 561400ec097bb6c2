/*
 * Rocks an object with a pitch and roll that swing back and forth over time, as long as the sea
 * boss is not dead. Each frame the current rotation eases toward the target angles. With the
 * defaults, pitch and roll each range from -10 to 10 degrees.
 */
using UnityEngine;

public class L2Boss3Floater : MonoBehaviour {
	private Transform _thisTransform;
	public float vertical = 10;	//纵向的
	public float height = 20;	//高度
	public float SwingV = 10;	//秋千
	public float swing = 20;	//摆动

	void Start () {
		_thisTransform = transform;
	}
	
	void Update () {
	
	if(Master.gameState != GameState.Running) {
		return;
	}
		if(L2Boss03Control.l2Boss3State != L2Boss03Control.L2Boss3State.Dead) {
			MaxBoatFloater();
		}
	}
	
	void MaxBoatFloater() {
		float pitch = Mathf.PingPong(Time.time*vertical, height)-height*0.5f;
		float roll = Mathf.PingPong(Time.time*SwingV, swing)-swing*0.5f;
		Vector3 angles = _thisTransform.eulerAngles;
		Quaternion rotation = Quaternion.Euler(0, 0, 0);
		rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(5, angles.y, 10), Time.deltaTime);
		rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(-pitch, 0, roll), Time.deltaTime);
		_thisTransform.rotation = rotation;
	}
}
