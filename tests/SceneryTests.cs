/*
 * Plays a level and checks that each scenery effect has changed its material or transform, then
 * checks on level 13 that the hazards move to or strike the plane.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
	static Material Look(string name)
	{
		// renderer.material gives the object's own material instance, the one whose offset and
		// scale are read here.
		return GameObject.Find(name).renderer.material;
	}

	// J22: the scenery's texture animations, lights facing the camera, the boat on its path and
	// the hit flash.
	[Fact]
	public void EffectsChangeWhatTheyExistToChange()
	{
		EnterLevelOne();
		Type("wait 25");

		Vector2 sea = Look("Sea").mainTextureOffset;
		Assert.True(sea.x < -1);
		// The sea scrolls on both axes, with y at 2.5 times x, so after 25 s both offsets are
		// negative.
		Assert.Equal(2.5f, sea.y / sea.x, 3);
		Assert.Equal(new Vector2(0.25f, 1), Look("Flag").mainTextureScale);
		// The flag and smoke offsets stop on whole frames of their sheets, multiples of 0.25 and
		// 0.125.
		Assert.Equal(0, Look("Flag").mainTextureOffset.x % 0.25f, 4);
		Assert.Equal(new Vector2(0.5f, 0.5f), Look("Fire").mainTextureScale);
		Assert.Equal(0, Look("Smoke").mainTextureOffset.x % 0.125f, 4);
		Assert.Equal(new Vector2(0.333f, 0.333f), Look("Blast").mainTextureScale);
		Assert.Equal(new Vector2(0.5f, 0), Look("Light").mainTextureOffset);
		Transform light = GameObject.Find("Light").transform;
		Assert.Equal(0, Vector3.Angle(light.forward, Camera.main.transform.position - light.position), 1);
		Assert.Equal(new Vector2(0.25f, 1), Look("Beacon").mainTextureScale);
		Assert.True(Vector3.Distance(GameObject.Find("PathBoat").transform.position, new Vector3(-30, 0, 100)) > 20);

		// With Miss at -1 the hit lands, so the body flashes red and is white again 0.2 s later.
		PlaneMaster.Miss = -1;
		PlaneMaster.ApplyDamage(10);
		Material body = PlaneMaster.Player.GetComponent<MaterialFlash>().body[0].renderer.materials[0];
		Assert.Equal(Color.red, body.color);
		Type("wait 0.2");
		Assert.Equal(Color.white, body.color);
		Assert.Empty(Engine.Errors);
	}

	// J22, level 13's hazards: the bolt homes on the plane and discharges on it, the storm strikes
	// in turns, the lightning line runs to the plane, and the flame's sparks die on the plane.
	[Fact]
	public void HazardsReachThePlane()
	{
		EnterLevel(13);
		HoldFire();
		// With Miss at 100 every hazard hit is dodged, so the plane lives through the whole test.
		PlaneMaster.Miss = 100;
		GameObject arc = GameObject.Find("Arc");
		float gap = Vector3.Distance(arc.transform.position, PlaneMaster.Player.transform.position);
		Type("wait 3");
		Assert.True(arc.GetComponent<ElectricArc>().shandian.GetComponent<ChangeTextrue>().StartAnima);
		Assert.True(Vector3.Distance(arc.transform.position, PlaneMaster.Player.transform.position) < gap);
		Type("wait 1");
		// The arc destroys itself after it discharges, so Unity's overloaded == reports it as
		// null.
		Assert.True(arc == null);

		Renderer storm = GameObject.Find("Storm").renderer;
		bool shown = storm.enabled;
		Type("wait 1");
		Assert.NotEqual(shown, storm.enabled);

		Vector3[] line = GameObject.Find("Linghting").GetComponent<MeshFilter>().mesh.vertices;
		// The line's vertex 6 ends 2 units above the plane and vertex 4 2 units above the Tesla.
		Assert.True(Vector3.Distance(PlaneMaster.Player.transform.position + new Vector3(0, 2, 0), line[6]) < 0.5f);
		Assert.Equal(GameObject.Find("Tesla").transform.position + new Vector3(0, 2, 0), line[4]);

		Type("wait 6");
		ParticleEmitter flame = GameObject.Find("Flame").particleEmitter;
		Assert.True(flame.particles.Length > 10);
		// The plane settles about 80 pixels above the touch point, so touching 80 pixels below the
		// flame brings the plane onto its sparks.
		for (int i = 0; i < 10; i++)
		{
			Vector3 at = Camera.main.WorldToScreenPoint(flame.transform.position);
			Type("touch " + (int)at.x + " " + (int)(at.y - 80));
		}
		Assert.True(flame.particles.Length < 3);
		Assert.Empty(Engine.Errors);
	}
}
