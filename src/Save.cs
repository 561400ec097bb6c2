/*
 * Loading runs getPlayerDate once, which fills the static fields of PlaneMaster and UIManager and
 * then calls the skill-count, plane and level-star loaders in turn. savePlayerDate writes most of
 * those fields back, marks the save with isSave, and finishes with SaveSkillNum and setPlaneLuck.
 * Level stars, level awards, the best-score list and the endless-mode high score are not written
 * by savePlayerDate; each has its own setter that writes at once. The volume flag and
 * levelLockIndex are read here but written elsewhere, levelLockIndex by
 * UIManager.saveLevelLockIndex.
 */
using UnityEngine;

/// <summary>
/// Stores the player's data in PlayerPrefs and loads it back into PlaneMaster and UIManager. A
/// key that was never written reads as the new player's value, so a first run makes a new
/// player.
/// </summary>
public class Save {
	
	/// <summary>
	/// Both arrays are indexed by level minus 1 for levels 1 to 16; a levelAward entry of 1 means
	/// that level's award has been given.
	/// </summary>
	public static int[] levelStar = new int[16];
	public static int[] levelAward = new int[16];
	/// <summary>
	/// The nine best local scores, highest first.
	/// </summary>
	public static int[] integral = new int[9];
	
	//新玩家
	public static int newPlayerMoney = 2000;
	/// <summary>
	/// The count that each of the eight skill counters gets when its key was never saved.
	/// </summary>
	public static int newPlayerSkillNum = 3;
	/// <summary>
	/// The DAMAGE value each plane attribute slot gets when never saved, while POW, DEX and DEF
	/// default to 0.
	/// </summary>
	const int newPlayerDamage = 5;
	
	public static void getPlayerDate() {
		// Only a stored 1 reads as sound on; any other stored value means off.
		UIManager.volumeSwitch = PlayerPrefs.GetInt("volume", 1) == 1;
		PlaneMaster.isActiveGame = PlayerPrefs.GetInt("isActiveGame", 0);
		PlaneMaster.isReg = PlayerPrefs.GetInt("isReg", 0);
		PlaneMaster.Money = PlayerPrefs.GetInt("money", newPlayerMoney);
		PlaneMaster.Life = PlayerPrefs.GetInt("life", PlaneMaster.MaxLift);
		PlaneMaster.TotalScores = PlayerPrefs.GetInt("totalScores", 0);
		PlaneMaster.PowerLevel = PlayerPrefs.GetInt("PowerLevel", 1);
		PlaneMaster.InfinityHighScores = PlayerPrefs.GetInt("InfinityHighScores", 0);
		// A finished game (isSave 0) continues from level 1.
		UIManager._levelIndex = PlayerPrefs.GetInt("isSave", 0) == 0 ? 1 : PlayerPrefs.GetInt("levelIndex", 1);
		// Levels below levelLockIndex open: with 3, _levelLock[0] to [2] are true, so levels 1 to
		// 3 are playable.
		UIManager.levelLockIndex = PlayerPrefs.GetInt("levelLockIndex", 1);
		for (int i = 0; i < UIManager._levelLock.Length; i++) {
			UIManager._levelLock[i] = i < UIManager.levelLockIndex;
		}
		for (int i = 0; i < PlaneMaster._attribute.Length; i++) {
			// Slot i reads four keys ending in i, so slot and key suffix must stay in step with
			// savePlayerDate.
			PlaneMaster._attribute[i] = new Attribute(PlayerPrefs.GetInt("_attribute_POW" + i, 0),
				PlayerPrefs.GetInt("_attribute_DEX" + i, 0),
				PlayerPrefs.GetInt("_attribute_DEF" + i, 0),
				PlayerPrefs.GetInt("_attribute_damage" + i, newPlayerDamage));
		}
		PlaneMaster.SkillElectronicInterference = PlayerPrefs.GetInt("SkillElectronicInterference", 0);
		PlaneMaster.SkillFission = PlayerPrefs.GetInt("SkillFission", 0);
		PlaneMaster.SkillSelfHealing = PlayerPrefs.GetInt("SkillSelfHealing", 0);
		PlaneMaster.SkillShield = PlayerPrefs.GetInt("SkillShield", 0);
		getSkillNum();
		getPlaneLuck();
		getLevelStar();
		for (int i = 0; i < integral.Length; i++) {
			integral[i] = PlayerPrefs.GetInt("integral" + i, 0);
		}
	}
	
	public static void savePlayerDate() {
		// Setting isSave to 1 makes the next load resume at the saved levelIndex instead of level
		// 1.
		PlayerPrefs.SetInt("isSave", 1);
		PlayerPrefs.SetInt("isActiveGame", PlaneMaster.isActiveGame);
		PlayerPrefs.SetInt("money", PlaneMaster.Money);
		PlayerPrefs.SetInt("life", PlaneMaster.Life);
		PlayerPrefs.SetInt("totalScores", PlaneMaster.TotalScores);
		PlayerPrefs.SetInt("PowerLevel", PlaneMaster.PowerLevel);
		PlayerPrefs.SetInt("levelIndex", UIManager._levelIndex);
		for (int i = 0; i < PlaneMaster._attribute.Length; i++) {
			PlayerPrefs.SetInt("_attribute_POW" + i, PlaneMaster._attribute[i].POW);
			PlayerPrefs.SetInt("_attribute_DEX" + i, PlaneMaster._attribute[i].DEX);
			PlayerPrefs.SetInt("_attribute_DEF" + i, PlaneMaster._attribute[i].DEF);
			PlayerPrefs.SetInt("_attribute_damage" + i, PlaneMaster._attribute[i].DAMAGE);
		}
		PlayerPrefs.SetInt("SkillElectronicInterference", PlaneMaster.SkillElectronicInterference);
		PlayerPrefs.SetInt("SkillFission", PlaneMaster.SkillFission);
		PlayerPrefs.SetInt("SkillSelfHealing", PlaneMaster.SkillSelfHealing);
		PlayerPrefs.SetInt("SkillShield", PlaneMaster.SkillShield);
		SaveSkillNum();
		setPlaneLuck();
	}
	
	/// <summary>
	/// The counts of both modes, as PlaneMaster keeps them.
	/// </summary>
	public static void SaveSkillNum() {
		PlayerPrefs.SetInt("skillElectronicNum", PlaneMaster.skillElectronicNum);
		PlayerPrefs.SetInt("skillElectronicNum2", PlaneMaster.skillElectronicNum2);
		PlayerPrefs.SetInt("skillFissionNum", PlaneMaster.skillFissionNum);
		PlayerPrefs.SetInt("skillFissionNum2", PlaneMaster.skillFissionNum2);
		PlayerPrefs.SetInt("skillSelfHealingNum", PlaneMaster.skillSelfHealingNum);
		PlayerPrefs.SetInt("skillSelfHealingNum2", PlaneMaster.skillSelfHealingNum2);
		PlayerPrefs.SetInt("skillShieldNum", PlaneMaster.skillShieldNum);
		PlayerPrefs.SetInt("skillShieldNum2", PlaneMaster.skillShieldNum2);
	}
	
	static void getSkillNum() {
		// Each call puts the count into PlaneMaster's field through out, and the encoded copy into
		// the matching Reg field.
		PlaneMaster.skillElectronicNumReg = LoadSkillNum("skillElectronicNum", out PlaneMaster.skillElectronicNum);
		PlaneMaster.skillElectronicNum2Reg = LoadSkillNum("skillElectronicNum2", out PlaneMaster.skillElectronicNum2);
		PlaneMaster.skillFissionNumReg = LoadSkillNum("skillFissionNum", out PlaneMaster.skillFissionNum);
		PlaneMaster.skillFissionNum2Reg = LoadSkillNum("skillFissionNum2", out PlaneMaster.skillFissionNum2);
		PlaneMaster.skillSelfHealingNumReg = LoadSkillNum("skillSelfHealingNum", out PlaneMaster.skillSelfHealingNum);
		PlaneMaster.skillSelfHealingNum2Reg = LoadSkillNum("skillSelfHealingNum2", out PlaneMaster.skillSelfHealingNum2);
		PlaneMaster.skillShieldNumReg = LoadSkillNum("skillShieldNum", out PlaneMaster.skillShieldNum);
		PlaneMaster.skillShieldNum2Reg = LoadSkillNum("skillShieldNum2", out PlaneMaster.skillShieldNum2);
	}
	
	/// <summary>
	/// A skill count and its encoded copy, as PlaneMaster keeps them.
	/// </summary>
	static string LoadSkillNum(string key, out int num) {
		// The encoded copy is made from the loaded count's decimal text, so a default count of 3
		// is encoded from "3".
		num = PlayerPrefs.GetInt(key, newPlayerSkillNum);
		return MD5Code.Encode(num.ToString());
	}
	
	/// <summary>
	/// Stars and awards of every level; a level never finished has 0 stars.
	/// </summary>
	public static void getLevelStar() {
		for (int i = 0; i < levelStar.Length; i++) {
			levelStar[i] = PlayerPrefs.GetInt("levelStar" + i, 0);
			levelAward[i] = PlayerPrefs.GetInt("levelAward" + i, 0);
		}
	}
	
	/// <summary>
	/// Keeps the best result of the level (1 to 16).
	/// </summary>
	public static void setLevelStar(int level, int stars) {
		// Only a higher star count replaces the stored one; level 1 uses index 0, and a level
		// outside 1 to 16 throws IndexOutOfRangeException.
		if (stars > levelStar[level - 1]) {
			levelStar[level - 1] = stars;
			PlayerPrefs.SetInt("levelStar" + (level - 1), stars);
		}
	}
	
	public static void setLevelAward(int level) {
		// Nothing is checked here, so calling it again just writes 1 again.
		levelAward[level - 1] = 1;
		PlayerPrefs.SetInt("levelAward" + (level - 1), 1);
	}
	
	/// <summary>
	/// Only the first plane is owned until another is bought.
	/// </summary>
	public static void getPlaneLuck() {
		for (int i = 0; i < PlaneMaster.UNPlaneBuy.Length; i++) {
			PlaneMaster.UNPlaneBuy[i] = PlayerPrefs.GetInt("UNPlaneBuy" + i, i == 0 ? 1 : 0);
		}
		for (int i = 0; i < PlaneMaster.UNPlaneLuck.Length; i++) {
			// Every plane's UNPlaneLuck entry defaults to 1, unlike UNPlaneBuy, where only plane 0
			// defaults to 1.
			PlaneMaster.UNPlaneLuck[i] = PlayerPrefs.GetInt("UNPlaneLuck" + i, 1);
		}
		PlaneMaster.promptPlaneLuck = PlayerPrefs.GetInt("promptPlaneLuck", 0);
	}
	
	public static void setPlaneLuck() {
		for (int i = 0; i < PlaneMaster.UNPlaneBuy.Length; i++) {
			PlayerPrefs.SetInt("UNPlaneBuy" + i, PlaneMaster.UNPlaneBuy[i]);
		}
		for (int i = 0; i < PlaneMaster.UNPlaneLuck.Length; i++) {
			PlayerPrefs.SetInt("UNPlaneLuck" + i, PlaneMaster.UNPlaneLuck[i]);
		}
		PlayerPrefs.SetInt("promptPlaneLuck", PlaneMaster.promptPlaneLuck);
	}
	
	/// <summary>
	/// Puts the run's score into the local list of best scores.
	/// </summary>
	public static void setIntegral() {
		int score = PlaneMaster.TotalScores;
		// The score moves down the list and swaps into the first smaller slot, and the displaced
		// value carries on down. For {50,30,10,0,…} and a score of 40, the list becomes
		// {50,40,30,10,0,…}, and the last value falls off.
		for (int i = 0; i < integral.Length; i++) {
			// The comparison is strict, so a score equal to a stored one sits below it.
			if (score > integral[i]) {
				int temp = integral[i];
				integral[i] = score;
				score = temp;
			}
			// Every slot is written back, including the ones that did not change.
			PlayerPrefs.SetInt("integral" + i, integral[i]);
		}
	}
	
	public static void setInfinitLevelHighScore() {
		// Only this key is written; getPlayerDate reads it back, and savePlayerDate does not touch
		// it.
		PlayerPrefs.SetInt("InfinityHighScores", PlaneMaster.InfinityHighScores);
	}
}
