/*
 * Damageable part: each hit flashes its material and subtracts damage; below zero health it
 * retextures the tower, disables its Attack, untags itself and spawns explosion and sound.
 */
using UnityEngine;

public class cube1 : MonoBehaviour {
	public Transform tower;
	public Texture  tex;
	public int blood = 20;
	MaterialFlash matF;
	public GameObject explode;
	public GameObject explodeSound;
	void Start () {
		matF = gameObject.GetComponent<MaterialFlash>();
	}
	void ApplyDamage( int damage){
		matF.Flash();
		
		blood -= damage;
		// Strictly below zero: with the default 20, hits totalling 21 are needed.
		if(blood < 0){
			tower.renderer.material.mainTexture = tex;
			gameObject.GetComponent<Attack>().enabled = false;
			tag = "Untagged";
			Instantiate(explode,transform.position,Quaternion.identity);
			Instantiate(explodeSound,transform.position,Quaternion.identity);
		}
	}
}
