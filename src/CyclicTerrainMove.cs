using UnityEngine;

/// <summary>
/// Scenery that scrolls back under the camera rig once the rig's "Trigger" reaches it, speeding
/// up toward maxSpeed, and jumps forward again each cycleLength so it never runs out.
/// </summary>
public class CyclicTerrainMove : MonoBehaviour {
	public bool startMove;
	public float speed;
	public float maxSpeed = 30;
	public float cycleLength = 500;
	
	private float _moved;
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Trigger") {
			startMove = true;
		}
	}
	
	void Update() {
		if (Master.gameState != GameState.Running || !startMove) {
			return;
		}
		speed = Mathf.Lerp(speed, maxSpeed, Time.deltaTime);
		transform.Translate(-Vector3.forward * speed * Time.deltaTime, Space.World);
		_moved += speed * Time.deltaTime;
		if (_moved >= cycleLength) {
			_moved -= cycleLength;
			transform.Translate(Vector3.forward * cycleLength, Space.World);
		}
	}
}
