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
	/// Rolls 0 to 100: below AmmoRate gives ammo, above 100 minus SkillRate gives a skill; with 5
	/// and 5 that is 5% each, halved in infinity mode.
	/// </summary>
	public void CreateAward(Vector3 v3)
	{
		float _Scaler = 1f;
		float _TurnPoint = Random.value * 100f;
		v3 = GetProjectionAtPlayerPlane(v3);
		
		if (PlaneMaster.isInfinity)
		{
		 	_Scaler = 0.5f;	
		}
		
		if(_TurnPoint < AmmoRate*_Scaler)
		{
			Instantiate(Ammo, v3, Quaternion.Euler(0, 0 ,0));
		}
		else if(_TurnPoint > 100f - SkillRate*_Scaler)
		{
			CreateSkillProp(v3);
		}
	}
	
	public void CreateSkillProp(Vector3 v3)
	{
		// Split: fission 20%, missile 20%, healing 35%, shield 25%.
		float rand = Random.value * 100f;
		if(rand < 20f)
		{
			Instantiate(SkillFission, v3, Quaternion.identity);
		}
		else if(rand < 40f)
		{
			Instantiate(SkillMissile, v3, Quaternion.identity);
		}
		else if(rand < 75f)
		{
			Instantiate(SkillHealing, v3, Quaternion.identity);
			
		}
		else if(rand < 100f)
		{
			Instantiate(SkillShield, v3, Quaternion.identity);
		}
	}
	
	public void CreateAmmo(Vector3 v3, int num)
	{
		for (int i = 0; i < num; i++) {
		// Integer Random.Range excludes its upper bound, so offsets are -5 to 4.
		Instantiate(Ammo, v3 + new Vector3(Random.Range(-5,5), 0 ,Random.Range(-5,5)), Quaternion.Euler(0, 0 ,0));
		}
	}
	
	public void CreateScore(Vector3 v3)
	{
			Instantiate(Score, v3 + new Vector3(Random.Range(-5,5), 0 ,Random.Range(-5,5)), Quaternion.Euler(0, 0 ,0));
	}
	
	/// <summary>
	/// Slides the point along the camera ray to the player's height, so the pickup sits where the
	/// player can collect it.
	/// </summary>
	private Vector3 GetProjectionAtPlayerPlane(Vector3 traget)
    {
		Ray _Ray = Camera.mainCamera.ScreenPointToRay(Camera.mainCamera.WorldToScreenPoint(traget));		
		float _Angle = Vector3.Angle(_Ray.direction , -Vector3.up);
		
		float _PlayerPlaneHeight = PlaneMaster.Player.transform.position.y - traget.y;	
		// Ray length to rise by that height: height over cos of the ray's angle from straight
		// down.
		float _Distance = _PlayerPlaneHeight / Mathf.Cos(Mathf.Deg2Rad * _Angle);
		_Ray.origin = traget;
		// Negative distance moves back toward the camera, upward to the player plane.
		Vector3 _Projection = _Ray.GetPoint(-_Distance);
		 
		return _Projection;
    }
}
