/*
 * Destroys each object tagged Dead that enters this trigger, spawning the exploed prefab at its
 * position when one is set.
 */
using UnityEngine;

public class GroundCollider : MonoBehaviour {
	
	private Transform thisTransform;
	
	public GameObject exploed;
	
	void Start () {
		thisTransform = transform;
	}
	

	void FixedUpdate () {
		thisTransform.position += Vector3.up*0;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Dead"){
			if(exploed != null){
				Instantiate(exploed,other.transform.position,Quaternion.identity);
			}
			Destroy(other.gameObject);
		}
	}
}
