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
		Type("wait 8");
		Assert.Equal(PlaneState.PlaneWar, PlaneMaster.planeState);
		Assert.True(control.position.z > 25);
		Assert.True(control.position.y < 95);
		Assert.Equal(PowerType.NULL, PlaneMaster.powerType);

		Type("touch 400 300", "wait 1", "touch off");
		Vector3 screen = Camera.main.WorldToScreenPoint(PlaneMaster.Player.transform.position);
		Assert.InRange(screen.x, 390, 410);
		Assert.InRange(screen.y, 370, 390);
		Assert.Empty(Engine.Errors);
	}
}
