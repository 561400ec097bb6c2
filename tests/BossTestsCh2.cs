using UnityEngine;
using Xunit;

/// <summary>
/// J13, chapter 2.
/// </summary>
public partial class BossTests : GameTest
{
	static bool Ch2BossMusic()
	{
		return Scene.Manager.GetComponent<SoundBackground>().audioSource.clip.name == "bgBoss";
	}

	// L2_Boss01: off until the rig's trigger reaches it, it waits, then keeps pace with the rig and
	// fires after its delay (two barrels and rockets); at half blood it adds the fans and the
	// homing missiles; at death its wrecks burn (ChangeTextrue), it drops awards and ends the level.
	[Fact]
	public void L2Boss01WaitsMovesFiresChangesPatternAtHalfBloodAndDies()
	{
		EnterBossLevel(2);
		GameObject boss = GameObject.Find("L2_Boss01");
		Assert.False(boss.GetComponent<L2_Boss01>().enabled);

		Type("wait 2");
		Assert.True(boss.GetComponent<L2_Boss01>().enabled);
		Assert.True(Ch2BossMusic());
		float z = boss.transform.position.z;
		Type("wait 15");
		Assert.True(boss.transform.position.z > z);
		Assert.Equal("Untagged", boss.tag);

		Assert.True(Comes("L2_Boss01Bullet(Clone)", 11));
		Assert.Equal("Enemy", boss.tag);
		Assert.True(Comes("L2_Boss01Rocket(Clone)", 1));
		Assert.Null(GameObject.Find("L2_Boss01Missile(Clone)"));

		Hit("L2_Boss01", 100);
		Assert.True(Comes("L2_Boss01Missile(Clone)", 3));

		Hit("L2_Boss01", 100);
		Type("wait 0.1");
		Assert.Equal("Dead", boss.tag);
		ChangeTextrue fire = GameObject.Find("L2_Boss01/Fire0").GetComponent<ChangeTextrue>();
		Assert.True(fire.enabled && fire.StartAnima);
		Assert.NotNull(GameObject.Find("SkillShield(Clone)"));
		Hit("L2_Boss01", 100);
		Type("wait 1");
		AssertLevelOverOnce();
	}

	// Level02_boss: once its far end is on screen the rig stops and circles it; it opens (hittable
	// while tagged Enemy), its towers fire and it fires a ring of bullets; dead, it drops awards,
	// burns and ends the level after its blast.
	[Fact]
	public void Level02BossWakesOnScreenCirclesTheRigFiresAndDies()
	{
		EnterBossLevel(3);
		GameObject boss = GameObject.Find("Level02_boss");
		Control rig = GameObject.Find("Control").GetComponent<Control>();
		GameObject tower = GameObject.Find("Level02_boss/Tower0");

		Type("wait 15");
		Assert.Equal(3, rig.ForwardSpeed);
		Assert.Equal("Untagged", tower.tag);
		Type("wait 2");
		Assert.Equal(0, rig.ForwardSpeed);
		Assert.True(Ch2BossMusic());
		Type("wait 2");
		Assert.Equal("Enemy", boss.tag);
		Assert.Equal("Enemy", tower.tag);
		Type("wait 3");
		Assert.NotNull(GameObject.Find("Level02_bossBullet(Clone)"));
		Vector3 seen = Camera.main.WorldToScreenPoint(boss.transform.position);
		Assert.InRange(seen.y, 0, Screen.height);

		Hit("Level02_boss", 100);
		Type("wait 0.1");
		Assert.Equal("Untagged", boss.tag);
		Assert.Equal("Untagged", tower.tag);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.NotNull(GameObject.Find("SkillFission(Clone)"));
		Type("wait 3");
		Assert.True(GameObject.Find("Level02_boss/Blast").renderer.enabled);
		Hit("Level02_boss", 100);
		Type("wait 4");
		Assert.Equal("Untagged", boss.tag);
		AssertLevelOverOnce();
	}

	// L2Boss03Control: off until the rig's trigger reaches it, it lies still, sails to its place
	// and fights in two phases: the bow and side guns first, then the rear guns, and the bridge
	// only once both rear guns are down; a block not yet in play takes no damage.
	[Fact]
	public void L2Boss03FightsInPhasesAndEndsTheLevel()
	{
		EnterBossLevel(4);
		GameObject boss = GameObject.Find("L2Boss03");
		Assert.False(boss.GetComponent<L2Boss03Control>().enabled);

		Type("wait 2");
		Assert.True(boss.GetComponent<L2Boss03Control>().enabled);
		Assert.Equal(L2Boss03Control.L2Boss3State.Static, L2Boss03Control.l2Boss3State);
		Assert.True(Ch2BossMusic());
		Type("wait 10");
		Assert.Equal(L2Boss03Control.L2Boss3State.State1, L2Boss03Control.l2Boss3State);
		Assert.True(Comes("L2Boss03Bullet(Clone)", 1));
		Assert.Equal("Enemy", GameObject.Find("CollisionCube0").tag);
		Assert.Equal("Untagged", GameObject.Find("CollisionCube3").tag);

		Hit("CollisionCube5", 1000);
		Hit("CollisionCube0", 100);
		Hit("CollisionCube1", 80);
		Hit("CollisionCube2", 80);
		Assert.Equal(L2Boss03Control.L2Boss3State.State2, L2Boss03Control.l2Boss3State);
		Assert.True(Comes("L2Boss03Shell(Clone)", 6));
		Assert.Equal("Untagged", GameObject.Find("CollisionCube5").tag);
		Hit("CollisionCube3", 100);
		Hit("CollisionCube4", 100);
		Assert.Equal("Enemy", GameObject.Find("CollisionCube5").tag);

		Hit("CollisionCube5", 200);
		Assert.Equal(L2Boss03Control.L2Boss3State.Dead, L2Boss03Control.l2Boss3State);
		Assert.Equal("Dead", GameObject.Find("CollisionCube5").tag);
		Assert.NotNull(GameObject.Find("SkillHealing(Clone)"));
		Hit("CollisionCube5", 200);
		Type("wait 1");
		AssertLevelOverOnce();
	}
}
