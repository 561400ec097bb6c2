using UnityEngine;
using System.Collections;

/// <summary>
/// One attack of a boss or a ground unit: while enabled it fires bursts of bullets from its fire
/// points, carried up to the player's height. _stopCoroutine[0] is true while a burst is being fired.
/// </summary>
public class Attack : MonoBehaviour {
	public GameObject bullet;
	public Transform[] firePoint;
	public int continuous = 3;
	public float bullet_time = 0.2f;
	public float continuous_time = 1.5f;
	public bool[] _stopCoroutine = new bool[1];
	
	void OnEnable() {
		StartCoroutine("fire");
	}
	
	void OnDisable() {
		StopCoroutine("fire");
		_stopCoroutine[0] = false;
	}
	
	IEnumerator fire() {
		while (true) {
			_stopCoroutine[0] = true;
			for (int i = 0; i < continuous; i++) {
				if (Master.gameState == GameState.Running && PlaneMaster.Player != null) {
					for (int j = 0; j < firePoint.Length; j++) {
						Instantiate(bullet, CountTarget(firePoint[j].position, true), firePoint[j].rotation);
					}
				}
				yield return new WaitForSeconds(bullet_time);
			}
			_stopCoroutine[0] = false;
			yield return new WaitForSeconds(continuous_time);
		}
	}
	
	/// <summary>
	/// Projects a point between the depth of the player and the depth of who, as seen from the
	/// main camera. With up, who is carried to the player's depth (y is the player's); otherwise the
	/// player is carried to who's depth (y is 70).
	/// </summary>
	public static Vector3 CountTarget(Vector3 who, bool up) {
		Camera camera = Camera.mainCamera;
		Vector3 cameraPos = camera.transform.position;
		Vector3 playerPos = PlaneMaster.Player.transform.position;
		
		float sHeight = (int)(cameraPos.y - playerPos.y) * Mathf.Tan(camera.fieldOfView * 0.017f);
		float hHeight = (int)(cameraPos.y - who.y) * Mathf.Tan(camera.fieldOfView * 0.017f);
		float sWidth = (int)(cameraPos.y - playerPos.y) * camera.aspect;
		float hWidth = (int)(cameraPos.y - who.y) * camera.aspect;
		
		if (up) {
			return new Vector3((who.x - cameraPos.x) / hWidth * sWidth + cameraPos.x, playerPos.y, (who.z - cameraPos.z) / hHeight * sHeight + cameraPos.z);
		}
		return new Vector3((playerPos.x - cameraPos.x) / sWidth * hWidth + cameraPos.x, 70, (playerPos.z - cameraPos.z) / sHeight * hHeight + cameraPos.z);
	}
}
