using UnityEngine;
using Xunit;

public class FlightTests : GameTest
{
	// J7: birth, entering the screen, the rig advancing and diving, and touch control.
	[Fact]
	public void ThePlaneIsBornFliesInAndFollowsTheFinger()
	{
		EnterLevelOne();
		Assert.Equal(PlaneState.PlaneIntoScreen, PlaneMaster.planeState);
		Transform control = GameObject.Find("Control").transform;
		Assert.Same(control, PlaneMaster.Player.transform.parent);

		Type("wait 2");
		Assert.Equal(PlaneState.PlaneInvincible, PlaneMaster.planeState);
		Type("wait 15");
		Assert.Equal(PlaneState.PlaneWar, PlaneMaster.planeState);
		Assert.True(control.position.z > 25);
		Assert.True(control.position.y < 95);
		Assert.Equal(PowerType.NULL, PlaneMaster.powerType);

		Type("touch 400 300", "wait 1", "touch off");
		Vector3 screen = Camera.main.WorldToScreenPoint(PlaneMaster.Player.transform.position);
		Assert.InRange(screen.x, 390, 410);
		Assert.InRange(screen.y, 370, 390);
		// Steered far to the left, the plane banks no further than 80 degrees, as to the right.
		Type("touch 0 380", "wait 0.05");
		Assert.InRange(Mathf.DeltaAngle(0, PlaneMaster.Player.transform.eulerAngles.z), -80.5f, 80.5f);
		Type("touch off");

		float low = control.position.y;
		Type("wait 14");
		Assert.True(control.position.y > low + 10);
		Assert.Equal(PowerType.NULL, PlaneMaster.powerType);
		Assert.Empty(Engine.Errors);
	}

	// J9: enemy fire wears the plane down; the HUD shows it; a lost plane costs a life.
	[Fact]
	public void EnemyHitsWearThePlaneDownAndCostALife()
	{
		EnterLevel(3);
		HoldFire();
		GameObject first = PlaneMaster.Player;
		int lives = PlaneMaster.Life;

		Type("wait 10");
		Assert.InRange(PlaneMaster.Health, 1, 99);
		Assert.Equal(PlaneMaster.Health / 100f, GameRunPanel.self.HpBar.sliderValue, 3);
		Type("wait 5");
		Assert.Equal(lives - 1, PlaneMaster.Life);
		Assert.Equal(PlaneMaster.MAXHEALTH, PlaneMaster.Health);
		Assert.True(first == null);
		Assert.NotNull(PlaneMaster.Player);
		Assert.Empty(Engine.Errors);
	}
}
