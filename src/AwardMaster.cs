/*
 * Spawns pickups where enemies die. CreateAward first moves the point to the player's height, then
 * rolls once for ammo, a skill prop or nothing, and CreateSkillProp picks which skill to drop.
 * Callers reach this component through the static self, which Start fills, so no award can be made
 * before this component has started.
 */
using UnityEngine;

public class AwardMaster : MonoBehaviour {
	
	public  GameObject GoldCoin;
	public  GameObject SilverCoin;
	public GameObject SkillFission;
	public GameObject SkillMissile;
	public GameObject SkillHealing;
	public GameObject SkillShield;
	public GameObject Ammo;
	public GameObject Score;
	public static AwardMaster self;
	
	public int AmmoRate = 5;
	public int SkillRate = 5;

	void Start () 
	{
		self = this;	
	}



	void Update () {
	
	}
	
	/// <summary>
	/// One roll from 0 to 100 decides the drop. With both rates at 5, a roll under 5 gives ammo, a
	/// roll over 95 gives a skill, and anything between gives nothing. Infinity mode halves both
	/// bands to under 2.5 and over 97.5.
	/// </summary>
	public void CreateAward(Vector3 position)
	{
		float rateScale = 1f;
		float roll = Random.value * 100f;
		position = GetProjectionAtPlayerPlane(position);
		
		if (PlaneMaster.isInfinity)
		{
		 	rateScale = 0.5f;	
		}
		
		if(roll < AmmoRate*rateScale)
		{
			Instantiate(Ammo, position, Quaternion.Euler(0, 0 ,0));
		}
		else if(roll > 100f - SkillRate*rateScale)
		{
			CreateSkillProp(position);
		}
	}
	
	/// <summary>
	/// The bands on a 0 to 100 roll are fission 20%, missile 20%, healing 35% and shield 25%.
	/// </summary>
	public void CreateSkillProp(Vector3 position)
	{
		float rand = Random.value * 100f;
		if(rand < 20f)
		{
			Instantiate(SkillFission, position, Quaternion.identity);
		}
		else if(rand < 40f)
		{
			Instantiate(SkillMissile, position, Quaternion.identity);
		}
		else if(rand < 75f)
		{
			Instantiate(SkillHealing, position, Quaternion.identity);
			
		}
		else if(rand < 100f)
		{
			Instantiate(SkillShield, position, Quaternion.identity);
		}
	}
	
	public void CreateAmmo(Vector3 position, int count)
	{
		for (int i = 0; i < count; i++) {
		// The integer overload of Random.Range excludes its maximum, so each offset runs from -5
		// to 4.
		Instantiate(Ammo, position + new Vector3(Random.Range(-5,5), 0 ,Random.Range(-5,5)), Quaternion.Euler(0, 0 ,0));
		}
	}
	
	public void CreateScore(Vector3 position)
	{
			Instantiate(Score, position + new Vector3(Random.Range(-5,5), 0 ,Random.Range(-5,5)), Quaternion.Euler(0, 0 ,0));
	}
	
	/// <summary>
	/// Casts the camera ray through the target's screen point. It then walks back along that ray
	/// from the target by the height gap divided by the cosine of the ray's tilt from straight
	/// down, so the result sits at the player's height on the same screen spot.
	/// </summary>
	private Vector3 GetProjectionAtPlayerPlane(Vector3 traget)
    {
		Ray ray = Camera.mainCamera.ScreenPointToRay(Camera.mainCamera.WorldToScreenPoint(traget));		
		float angle = Vector3.Angle(ray.direction , -Vector3.up);
		
		float playerPlaneHeight = PlaneMaster.Player.transform.position.y - traget.y;	
		float distance = playerPlaneHeight / Mathf.Cos(Mathf.Deg2Rad * angle);
		ray.origin = traget;
		return ray.GetPoint(-distance);
    }
}
