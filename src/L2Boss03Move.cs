/*
 * Moves the sea boss and rocks its boat model, driven by the state in L2Boss03Control. Start bakes
 * the path marker positions into an array, destroys the marker objects and copies the forward
 * speed from the camera rig. In StartMove the boss steers through the waypoints in order, and
 * after the last one it sets State1 and signals the spawner that the attack has begun. In State1
 * and State2 it straightens out and keeps moving forward at the same speed.
 */
using UnityEngine;

public class L2Boss03Move : MonoBehaviour {
	public Transform[] pathPos;
	
	public Transform boat;
	private Transform _thisTransform;
	
	private int _pathIndex = 0;	//路径索引
	private Vector3[] _pathvec;	//路径点数组
	
	public float vertical = 5;	//纵向
	public float height = 10;	//高度
	public float SwingV = 5;	//纵秋千
	public float swing = 10;	//摆动
	
	private float _speed = 3;	//移动速度
	
	void Start () {
		GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();
		
		_thisTransform = transform;
		
		_pathvec = new Vector3[pathPos.Length];
		for(int i=0; i<_pathvec.Length; i++) {
			_pathvec[i] = pathPos[i].position;	//路径上的每一项 等于这些序号上的转换坐标位置
			// Positions are copied before the markers are destroyed, so later code reads only
			// _pathvec.
			Destroy(pathPos[i].gameObject);
		}
		
		// Matching the camera rig's forward speed keeps the boss at a steady spot on screen while
		// it advances.
		_speed = Camera.main.transform.parent.GetComponent<Control>().ForwardSpeed;
	}
	
	void Update () {
	
	if(Master.gameState != GameState.Running) {
		return;
	}
	
		// While heading to the second waypoint the boat leans toward a fixed (5, 0, 10) tilt.
		// Otherwise it bobs, except after death, when BossSink in the control script owns the
		// rotation.
		if(_pathIndex == 1) {
			boat.rotation = Quaternion.Lerp(boat.rotation, Quaternion.Euler(5, 0, 10), Time.deltaTime*0.5f);
		} else {
			if(L2Boss03Control.l2Boss3State != L2Boss03Control.L2Boss3State.Dead) {
				MaxBoatFloater();
			}
		}
		
		switch(L2Boss03Control.l2Boss3State) {
		case L2Boss03Control.L2Boss3State.StartMove:
			Move1();
			break;
		case L2Boss03Control.L2Boss3State.State1:
			Move2();
			break;
		case L2Boss03Control.L2Boss3State.State2:
			Move2();
			break;
		}
	}
	
	void MaxBoatFloater() {
		// PingPong runs from 0 to height and back, and subtracting half the height centres it.
		// With the defaults, pitch swings between -5 and 5 degrees.
		float pitch = Mathf.PingPong(Time.time*vertical, height)-height*0.5f;	//0-10 -5 -5
		float roll = Mathf.PingPong(Time.time*SwingV, swing)-swing*0.5f;	//控制漂浮的范围
		boat.rotation = Quaternion.Lerp(boat.rotation, Quaternion.Euler(-pitch, 0, roll), Time.deltaTime*0.3f);
	}
	
	void Move1() {	//移动点 1
		if(_pathvec.Length > _pathIndex) {
			Quaternion toWaypoint = Quaternion.LookRotation(_pathvec[_pathIndex]-_thisTransform.position, Vector3.up);
			// Only the yaw toward the waypoint is kept, so the boss turns flat on the water.
			_thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, toWaypoint.eulerAngles.y, 0), Time.deltaTime);
			_thisTransform.Translate(Vector3.forward*Time.deltaTime*_speed);	//移动效果 朝向前方 坐标移动速度乘以游戏滴答
			// A waypoint counts as reached within a tenth of the speed. At speed 20, that means
			// within 2 units.
			if(Vector3.Distance(_thisTransform.position, _pathvec[_pathIndex]) <= _speed*0.1f) {	//距离小于移动速度的十分之一
				_pathIndex ++;
			}
		} else {
			L2Boss03Control.l2Boss3State = L2Boss03Control.L2Boss3State.State1;
			InfinitLevelNpcCreate.bossStartAttack = true;
		}
	}
	
	void Move2() {	//移动点 2
		// Eases back to facing world forward while still advancing.
		_thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, 0, 0), Time.deltaTime);
		_thisTransform.Translate(Vector3.forward*Time.deltaTime*_speed);
	}
	
	void Move3 () {	//移动点 3
		_thisTransform.Rotate(Vector3.up*Time.deltaTime*20);
		_thisTransform.Translate(Vector3.forward*Time.deltaTime*25);
	}
}
