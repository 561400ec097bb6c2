/*
 * Moves the object it sits on forward each frame while the game is running, and slides it sideways
 * to keep the player near the horizontal middle of the screen. Its own transform serves as both
 * the moving rig and _camera. Other scripts start timed moves by message: a stop, a return to the
 * start speed, an orbit around a point, and four-second dives or climbs.
 */
using UnityEngine;

public class Control : MonoBehaviour {
	Transform thisTransform;
	public float ForwardSpeed = 3;
	/// <summary>
	/// Start speed captured in Start, so ControlRun can restore ForwardSpeed after ControlStop or
	/// ControlRotate set it to zero.
	/// </summary>
	float forwardSpeed;
	GameObject _player;
	Transform _camera;
	/// <summary>
	/// Total sideways offset in world units: each slide changes it by the same 15 per second that
	/// it moves, so the ±5 checks stop drift at about five units, overshooting by at most one
	/// frame's step.
	/// </summary>
	float _translate;
	
	bool isRotate;
	Vector3 RotatePoint;
	float rotateStartTime;
	
	bool down;
	float downTime;
	float downSpeed;
	bool up;
	float upTime;
	float upSpeed;
	
	void Start () {
		thisTransform = transform;
		forwardSpeed = ForwardSpeed;
		_camera = transform;
		
		isRotate = false;
	}
	
	void LateUpdate () {
		switch (Master.gameState) {
		case GameState.Ready: 
			break;
		case GameState.Running:
			thisTransform.Translate(thisTransform.forward * Time.deltaTime * ForwardSpeed, Space.World);
			if(!_player){
				_player = GameObject.FindGameObjectWithTag("Player");
				// The frame that finds the player ends here, so following and the timed moves
				// begin on the next frame.
				return;
			}
			if(_player){
				Vector3 playerScreenPoint = Camera.mainCamera.WorldToScreenPoint(_player.transform.position);
				if(playerScreenPoint.x < Screen.width*0.15f && _translate > -5){
					_translate -= Time.deltaTime*15;
					_camera.Translate(-thisTransform.right.normalized * 15 * Time.deltaTime, Space.World);	
				}
				if(playerScreenPoint.x > Screen.width*0.85f && _translate < 5){
					_translate += Time.deltaTime*15;
					_camera.Translate(thisTransform.right.normalized * 15 * Time.deltaTime, Space.World);	
				}
			}else {
				return;
			}
			
			if(isRotate){
				thisTransform.RotateAround(RotatePoint, Vector3.up, Time.deltaTime*10);
				if(Time.time-rotateStartTime < 4){
					// For the first 4 seconds of an orbit, it also closes 10% of the remaining gap
					// to the point each second.
					thisTransform.Translate((-thisTransform.position+RotatePoint) * Time.deltaTime * 0.1f, Space.World);	
				}
			}
			
			if(down){
				downTime += Time.deltaTime;
				// Speed grows by 20 per second to about 20 after the first second, holds until 3
				// s, falls back to about 0 by 4 s, and then the dive is cleared; the same speed
				// drives both the downward and the forward move.
				if(downTime < 1)downSpeed += Time.deltaTime * 20;
				if(downTime >= 3 && downTime < 4)downSpeed -= Time.deltaTime * 20;
				if(downTime > 4){
					down = false;
					downSpeed = 0;
					downTime = 0;
				}
				
				thisTransform.Translate(Vector3.up * -downSpeed * Time.deltaTime, Space.World);
				thisTransform.Translate(thisTransform.forward * downSpeed * Time.deltaTime, Space.World);	
			}
			if(up){
				upTime += Time.deltaTime;
				if(upTime < 1)upSpeed += Time.deltaTime * 20;
				if(upTime >= 3 && upTime < 4)upSpeed -= Time.deltaTime * 20;
				if(upTime > 4){
					up = false;
					upSpeed = 0;
					upTime = 0;
				}
				
				thisTransform.Translate(Vector3.up * upSpeed * Time.deltaTime, Space.World);
				thisTransform.Translate(thisTransform.forward * upSpeed * Time.deltaTime, Space.World);	
			}
			
			break;
		case GameState.Pause:
			break;
		case GameState.LevelOver:
			break;
		case GameState.GameOver:
			break;
		}
	}
	
	void ControlStop(){
		ForwardSpeed = 0;
	}
	
	void ControlRun(){
		ForwardSpeed = forwardSpeed;
	}
	
	void ControlRotate(Vector3 point){
		ForwardSpeed = 0;
		isRotate = true;
		RotatePoint = point;
		rotateStartTime = Time.time;
	}
	
	public void ControlDown(){
		down = true;
		downTime = 0;
	}
	
	public void ControlUp(){
		up = true;
		upTime = 0;
	}
}
