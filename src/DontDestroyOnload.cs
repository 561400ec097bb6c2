using UnityEngine;

public class DontDestroyOnload : MonoBehaviour {

	// Use this for initialization
	void Start () {
		 // Applied in Start, so this object survives every scene load after its first frame.
		 DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
