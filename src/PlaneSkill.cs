using UnityEngine;

/// <summary>
/// The player's five skills, on the player's plane. A skill works only when the shared cooldown
/// has run out, and then starts the cooldown that PlaneMaster's CD table gives for that skill's
/// level (none while the skill is unlearned). A refused skill gives its use back.
/// </summary>
public class PlaneSkill : MonoBehaviour {
	
	public static float coolDown;
	
	const int deathWarrantDamage = 1000;
	const int interferenceDamage = 100;
	const float fissionTime = 10;
	const float shieldTime = 5;
	public GameObject shieldEffect;
	
	private int _fissionChild;
	
	void Update () {
		if (Master.gameState == GameState.Running && coolDown > 0) {
			coolDown -= Time.deltaTime;
		}
	}
	
	bool StartCoolDown(int cd) {
		if (coolDown > 0) {
			print("skill cooling down: " + coolDown);
			return false;
		}
		coolDown = cd;
		return true;
	}
	
	/// <summary>
	/// Every enemy that has come down into the screen takes the damage.
	/// </summary>
	void DamageEnemies(int damage) {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0; i < enemies.Length; i++) {
			if (Camera.mainCamera.WorldToViewportPoint(enemies[i].transform.position).y < 1) {
				enemies[i].SendMessage("ApplyDamage", damage);
			}
		}
	}
	
	//死亡判决
	public void SkillDeathWarrant() {
		if (StartCoolDown(PlaneMaster.getSkillDeathWarrantCD())) {
			DamageEnemies(deathWarrantDamage);
		}
	}
	
	//电子干扰: damage grows with the skill level
	public void SkillElectronicInterference() {
		if (StartCoolDown(PlaneMaster.getSkillElectronicInterferenceCD())) {
			DamageEnemies(interferenceDamage * (PlaneMaster.SkillElectronicInterference + 1));
		} else {
			PlaneMaster.SkillElectronicNum++;
		}
	}
	
	//裂变: two laser wings for fissionTime seconds
	public void SkillFission() {
		if (StartCoolDown(PlaneMaster.getSkillFissionCD())) {
			_fissionChild = transform.childCount;
			BulletMaster.CreateLaser(transform, transform.position - transform.right * 5, transform.rotation, LaserContral.LaserType, true);
			BulletMaster.CreateLaser(transform, transform.position + transform.right * 5, transform.rotation, LaserContral.LaserType, true);
			Invoke("EndFission", fissionTime);
		} else {
			PlaneMaster.SkillFissionNum++;
		}
	}
	
	void EndFission() {
		for (int i = transform.childCount - 1; i >= _fissionChild; i--) {
			Destroy(transform.GetChild(i).gameObject);
		}
	}
	
	//一键修复
	public void SkillSelfHealing() {
		if (StartCoolDown(PlaneMaster.getSkillSelfHealingCD())) {
			PlaneMaster.HealthMax();
		} else {
			PlaneMaster.SkillSelfHealingNum++;
		}
	}
	
	//无敌护盾: no damage lands outside the war state
	public void SkillShield() {
		if (StartCoolDown(PlaneMaster.getSkillShieldCD())) {
			PlaneMaster.planeState = PlaneState.PlaneShield;
			if (shieldEffect) {
				shieldEffect.active = true;
			}
			Invoke("EndShield", shieldTime);
		} else {
			PlaneMaster.SkillShieldNum++;
		}
	}
	
	void EndShield() {
		if (PlaneMaster.planeState == PlaneState.PlaneShield) {
			PlaneMaster.planeState = PlaneState.PlaneWar;
		}
		if (shieldEffect) {
			shieldEffect.active = false;
		}
	}
}
