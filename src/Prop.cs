using UnityEngine;

/// <summary>
/// A pickup that a kill drops at the player's height (AwardMaster's props, an enemy's Article, a
/// boss's awards). The player's plane that touches it takes its award: coins (GoldValue, a tenth
/// of the amount), score, a skill use or a bullet type; then it is gone. An unpicked prop is
/// dropped once it has left the screen.
/// </summary>
public class Prop : MonoBehaviour {
	public GoldValue gold;
	public int score;
	public bool isSkill;
	public type skill;
	public bool isAmmo;
	public SpecialBulletType bullet;
	
	void Update () {
		if (Master.gameState == GameState.Running && Camera.mainCamera.WorldToScreenPoint(transform.position).y < 0) {
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag != "Player" || PlaneMaster.planeState == PlaneState.PlaneDead) {
			return;
		}
		if (gold > 0) {
			GameObject.FindWithTag("Manager").GetComponent<PlaneMaster>().AddGoldCoin((int)gold * 10);
		}
		if (score > 0) {
			PlaneMaster.AddScoresAfterTrigger(score);
		}
		if (isSkill) {
			GetSkill();
		}
		if (isAmmo) {
			GetAmmo();
		}
		Destroy(gameObject);
	}
	
	void GetSkill() {
		switch (skill) {
		case type.daodan:
			PlaneMaster.SkillElectronicNum++;
			GameRunPanel.self.ShowGetSkillAnim(1);
			break;
		case type.fensheng:
			PlaneMaster.SkillFissionNum++;
			GameRunPanel.self.ShowGetSkillAnim(2);
			break;
		case type.selfheal:
			PlaneMaster.SkillSelfHealingNum++;
			GameRunPanel.self.ShowGetSkillAnim(3);
			break;
		case type.wudi:
			PlaneMaster.SkillShieldNum++;
			GameRunPanel.self.ShowGetSkillAnim(4);
			break;
		}
	}
	
	/// <summary>
	/// The same bullet type raises the bullet level; at the top level the plane runs at full power
	/// for a while. Another type changes the gun to it.
	/// </summary>
	void GetAmmo() {
		PowerType powerType = PowerType.FIRETYPE_M;
		switch (bullet) {
		case SpecialBulletType.W:
			powerType = PowerType.FIRETYPE_W;
			break;
		case SpecialBulletType.I:
			powerType = PowerType.FIRETYPE_I;
			break;
		}
		if (powerType != PlaneMaster.powerType) {
			PlaneMaster.powerType = powerType;
		} else if (PlaneMaster.BulletLevel < PlaneMaster.fullBullet) {
			PlaneMaster.BulletLevel++;
			if (PlaneMaster.BulletLevel == PlaneMaster.fullBullet) {
				GameObject.FindWithTag("Manager").GetComponent<PlaneMaster>().PowerLevelFullPower();
			}
		}
	}
}
