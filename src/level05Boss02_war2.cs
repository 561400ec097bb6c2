/*
 * Makes a tower part that flashes on each hit. Once blood falls below zero, it switches to the
 * broken texture, stops its Attack, drops its tag and spawns explosion effects.
 */
using UnityEngine;
//final war main tower
public class level05Boss02_war2 : MonoBehaviour {

	public Transform tower;
	public Texture tex;
	public GameObject explode;
	public GameObject explodeSound;
	public int blood = 20;
	private MaterialFlash matF;
	// Use this for initialization
	void Start () 
	{
		matF = gameObject.GetComponent<MaterialFlash>();
	}
	
	void ApplyDamage (int damage)
	{
		matF.Flash();
		blood -= damage;
		// The check is strictly below zero, so 20 blood needs 21 damage.
		if(blood < 0)
		{
			tower.renderer.material.mainTexture = tex;
			gameObject.GetComponent<Attack>().enabled = false;
			tag = "Untagged";
			Instantiate(explode,transform.position,Quaternion.identity);
			Instantiate(explodeSound,transform.position,Quaternion.identity);
		}
	}
}
