using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
	public FightTests()
	{
		EnterLevelOne();
		Type("wait 13");
		Assert.Equal(PlaneState.PlaneWar, PlaneMaster.planeState);
	}

	// J10: the skill buttons use up counts; a learned skill's cooldown holds the next one back.
	[Fact]
	public void SkillsUseTheirCountsAndHoldForTheCooldown()
	{
		PlaneMaster.SkillShield = 1;
		Type("GameRunUI SkillShield");
		Assert.Equal(2, PlaneMaster.SkillShieldNum);
		Assert.Equal(PlaneState.PlaneShield, PlaneMaster.planeState);
		Assert.Equal(PlaneMaster.SkillShieldCD1, PlaneSkill.coolDown, 0);

		PlaneMaster.Health = 40;
		Type("GameRunUI SkillSelfHealing");
		Assert.Equal(3, PlaneMaster.SkillSelfHealingNum);
		Assert.Equal(40, PlaneMaster.Health);

		PlaneSkill.coolDown = 0.5f;
		Type("wait 5");
		Assert.Equal(PlaneState.PlaneWar, PlaneMaster.planeState);
		Type("GameRunUI SkillSelfHealing");
		Assert.Equal(2, PlaneMaster.SkillSelfHealingNum);
		Assert.Equal(PlaneMaster.MAXHEALTH, PlaneMaster.Health);

		PlaneMaster.SkillFissionNum = 0;
		Type("GameRunUI SkillFission", "wait 1");
		Assert.Contains(6, com.aldenia.PaymentSdkV2.PaymentJoy.Charges);
		Assert.Equal(0, PlaneMaster.SkillFissionNum);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.Empty(Engine.Errors);
	}

	// J16: pause and resume, the quality panel and the HUD.
	[Fact]
	public void PauseQualityAndTheHud()
	{
		Vector3 rig = GameObject.Find("Control").transform.position;
		Type("NGUIManager GamePause", "wait 1");
		Assert.True(Shown(Scene.UI.GamePauseUI));
		Assert.Equal(rig, GameObject.Find("Control").transform.position);
		Type("GamePauseUI OnCancel", "wait 1");
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.NotEqual(rig, GameObject.Find("Control").transform.position);

		Type("NGUIManager DisplayQualitySetting", "QualitySettingUI OnLow");
		Assert.Equal(GameState.Pause, Master.gameState);
		Assert.Equal(1, QualitySetting.GameQuality);
		Type("NGUIManager HideQualitySetting");
		Assert.Equal(UIState.GameRun, UIManager.UIStated);
		Assert.Equal(GameState.Running, Master.gameState);
		QualitySetting.GameQuality = 2;

		PlaneMaster.Health = 75;
		Type("wait 1");
		GameRunPanel hud = GameRunPanel.self;
		Assert.Equal(PlaneMaster.Money.ToString(), hud.money.text);
		Assert.Equal("75", hud.health.text);
		Assert.Equal(0.75f, hud.HpBar.sliderValue, 3);
		Assert.NotNull(hud.avatar.renderer.material.mainTexture);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DamageIsDodgedOrLessenedByArmour()
	{
		PlaneMaster.Health = 100;
		PlaneMaster.Miss = 100;
		PlaneMaster.ApplyDamage(30);
		Assert.Equal(100, PlaneMaster.Health);

		PlaneMaster.Miss = -1;
		PlaneMaster.Armoured = 10;
		PlaneMaster.ApplyDamage(30);
		Assert.Equal(80, PlaneMaster.Health);
		PlaneMaster.Armoured = 40;
		PlaneMaster.ApplyDamage(30);
		Assert.Equal(74, PlaneMaster.Health);

		PlaneMaster.planeState = PlaneState.PlaneShield;
		PlaneMaster.ApplyDamage(30);
		Assert.Equal(74, PlaneMaster.Health);
		PlaneMaster.planeState = PlaneState.PlaneWar;
		PlaneMaster.ApplyDamage(500);
		Assert.Equal(0, PlaneMaster.Health);
		Assert.Equal(PlaneState.PlaneDead, PlaneMaster.planeState);
	}

	[Fact]
	public void AmmoOfTheSameTypeRaisesTheBulletLevelToFullPower()
	{
		int level = PlaneMaster.PowerLevel;
		for (int i = 0; i < 4; i++)
		{
			BulletMaster.CreateAmmo(PlaneMaster.Player.transform.position);
			Type("wait 0.1");
		}
		Assert.Equal(PlaneMaster.fullBullet, PlaneMaster.BulletLevel);
		Assert.Equal(PlaneMaster.fullPower, PlaneMaster.PowerLevel);

		Object.Instantiate(AwardMaster.self.Ammo, PlaneMaster.Player.transform.position, Quaternion.identity);
		Type("wait 0.1");
		Assert.Equal(PowerType.FIRETYPE_W, PlaneMaster.powerType);
		Assert.Equal(PlaneMaster.fullBullet, PlaneMaster.BulletLevel);

		// A new plane fills its gun again while the full power runs: the power still comes back
		// when the first full power ends.
		PlaneMaster.Miss = -1;
		PlaneMaster.ApplyDamage(500);
		Type("wait 5");
		for (int i = 0; i < 5; i++)
		{
			BulletMaster.CreateAmmo(PlaneMaster.Player.transform.position);
			Type("wait 0.1");
		}
		Assert.Equal(PlaneMaster.fullBullet, PlaneMaster.BulletLevel);
		Type("wait 15");
		Assert.Equal(level, PlaneMaster.PowerLevel);
	}

	// J8: one shot is one bullet; BulletMaster's texture for the level draws its spread.
	[Fact]
	public void OneShotIsOneBulletWithTheLevelsTexture()
	{
		PlaneMaster.BulletLevel = 3;
		foreach (PowerType type in new[] { PowerType.FIRETYPE_M, PowerType.FIRETYPE_W })
		{
			PlaneMaster.powerType = type;
			GameObject[] shot = new GameObject[0];
			for (int frame = 0; frame < 10 && shot.Length == 0; frame++)
			{
				GameObject[] before = LineBullets();
				Engine.Step(Program.Frame);
				shot = LineBullets().Except(before).ToArray();
			}
			Assert.Single(shot);
			string texture = shot[0].transform.FindChild("bullet").renderer.material.mainTexture.name;
			Assert.Equal(type == PowerType.FIRETYPE_M ? "lineTex2" : "sectorTex2", texture);
		}
	}

	static GameObject[] LineBullets()
	{
		return Enumerable.Range(0, Scene.Manager.transform.childCount).Select(i => Scene.Manager.transform.GetChild(i).gameObject)
			.Where(g => g.name == "LineBullet(Clone)" && g.active).ToArray();
	}

	/// <summary>
	/// An enemy that counts the hits it takes.
	/// </summary>
	class Target : MonoBehaviour
	{
		public int hits;

		void ApplyDamage(int damage)
		{
			hits++;
		}
	}

	// Bullets fly in fixed steps of 0.02 s and so pass through no enemy: one on the ground as deep as
	// a step sweeps there (10, as the scene's hit blocks), held just ahead of the plane for a
	// second, takes every bullet that reaches it.
	[Fact]
	public void AnEnemyHeldAheadOfThePlaneTakesEveryBullet()
	{
		Transform plane = PlaneMaster.Player.transform;
		GameObject enemy = new GameObject("Target");
		enemy.tag = "Enemy";
		enemy.layer = 8;
		Scene.Box(enemy, new Vector3(4, 2, 10));
		enemy.transform.parent = plane.parent;
		enemy.transform.position = new Vector3(plane.position.x, 0, plane.position.z + 10);
		Target target = enemy.AddComponent<Target>();
		Type("wait 1");
		Assert.InRange(target.hits, 6, 7);
	}

	// J8: the gun fires from the pools and its bullets kill; drops are picked up; the laser type.
	[Fact]
	public void BulletsKillDropsArePickedUpAndTheLaserFires()
	{
		Assert.True(UIManager.destroyEnemyNum > 0);
		Assert.True(PlaneMaster.TotalScores > 0);

		int skills = PlaneMaster.SkillElectronicNum + PlaneMaster.SkillFissionNum + PlaneMaster.SkillSelfHealingNum + PlaneMaster.SkillShieldNum;
		AwardMaster.self.CreateSkillProp(PlaneMaster.Player.transform.position);
		Type("wait 0.1");
		Assert.Equal(skills + 1, PlaneMaster.SkillElectronicNum + PlaneMaster.SkillFissionNum + PlaneMaster.SkillSelfHealingNum + PlaneMaster.SkillShieldNum);

		PlaneMaster.powerType = PowerType.FIRETYPE_I;
		PlaneMaster.BulletLevel = 2;
		Type("wait 0.5");
		GameObject laser = GameObject.Find("Laser(Clone)");
		Assert.NotNull(laser);
		Assert.Same(PlaneMaster.Player.transform, laser.transform.parent);
		Assert.NotNull(GameObject.Find("LightBullet(Clone)"));
		Assert.Empty(Engine.Errors);
	}
}
