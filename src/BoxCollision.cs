using UnityEngine;

/// <summary>
/// A hit block of a boss or ship. While it is tagged "Enemy" it takes damage; at half of maxBlood
/// it starts smoking, and at maxBlood it is tagged "Dead" for its owner to handle.
/// </summary>
public class BoxCollision : MonoBehaviour {
	public float maxBlood = 100;
	public bool halfBlood;
	public GameObject smoking;
	
	private float _damage;
	
	void ApplyDamage(int damage) {
		if (!enabled || tag != "Enemy") {
			return;
		}
		_damage += damage;
		if (!halfBlood && _damage >= maxBlood * 0.5f) {
			halfBlood = true;
			if (smoking) {
				smoking.particleEmitter.emit = true;
			}
		}
		if (_damage >= maxBlood) {
			tag = "Dead";
		}
	}
}
