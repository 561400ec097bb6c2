/*
 * Keeps the player's progress and combat numbers as static state that survives scene loads,
 * together with the rules for spending money, taking damage and respawning. PlaneCtrl reads
 * planeState each frame and calls ApplyDamage, LifeDown and PlaneBirth; PlaneBirth spawns
 * plane[Index] and sets the state back to PlaneIntoScreen. Money, lives, score and skill counts
 * are each held as a plain int and as an MD5Code-encoded string, and every getter rebuilds the int
 * from the string. Index selects the current plane in both _attribute and plane.
 * CalculateAttribute turns that plane's levels into Power, Miss and Armoured, which ApplyDamage
 * then uses.
 */
using UnityEngine;


public class PlaneMaster : MonoBehaviour {
	
	public static string getEveryDayGiftTime;
	public static int isReg=0;
	public static bool isInfinity=false;
	public static bool isInActivity = false;
	public static bool isReviveInvincible=false;
	public static int isActiveGame=0;
	
	public	static int			money;
	public static string moneyReg;
	public	static int			PowerLevel;
	public	static int			BulletLevel;
	public	static int			realPowerLevel;
	public	static PowerType	powerType;
	public  static PowerType	prePowerType;
	public  static float		TtypeCoolTime;
	public	static bool 		needActiveBeforPay = true;
	
	public	static int			NeedBuyLevel=2;
	
	public	static int			tearmId	=0;
	
	/// <summary>
	/// These are level caps. fullPower is the level PowerLevelFullPower sets, attributeMaxLevel
	/// caps POW, DEX and DEF, and MaxLift caps Life.
	/// </summary>
	public	static int			fullBullet		= 5;
	public	static int			fullPower  		= 5;
	public	static int			attributeMaxLevel		= 5;
	public	static int			MaxLift 	= 3;
	
	/// <summary>
	/// Start sizes this to six entries, and most helpers read it at position Index. Those helpers
	/// need Start to have run and Index to stay between 0 and 5.
	/// </summary>
	public	static Attribute[]	_attribute;
	public static int		Index;
	
	/// <summary>
	/// These are base prices. The next POW, DEX or DEF level costs its price times the new level,
	/// so POW 2 to 3 costs 600*3 = 1800. propPrice[0] is the power-up base, plus 200 per level
	/// held, and propPrice[1] buys one life.
	/// </summary>
	public	static int[] attributePrice		= {600, 600, 600, 200};
	public	static int[] propPrice			= {800, 1500};
	
	public  static int		life;
	public static string lifeReg;
	public	static int		MAXHEALTH 			= 100;
	public	static int		Health;
	/// <summary>
	/// Dodge chance in percent. ApplyDamage lands a hit only when a draw from 0 to 99 exceeds Miss,
	/// so Miss 12 lets 87 of 100 draws hit.
	/// </summary>
	public	static int		Miss;
	/// <summary>
	/// A flat reduction taken off each hit, limited by the one-fifth floor in ApplyDamage.
	/// </summary>
	public	static int		Armoured;
	public	static PlaneState	planeState;
	public	static int		Power;
	public static int[] UNPlaneLuck 	= {1, 1, 1, 1, 1};
	public static int[] UNPlaneBuy  	= {1, 1, 1, 1};
	public static int promptPlaneLuck 	= 0;    //0代表五个角色都推荐，其他表示只推荐对应Index的角色
	public static int promptPlaneLuckIndex 	= 1;
	
	public static int lostLevelLuck 	= 1;

	public  static GameObject[]	plane;
	public	static GameObject		Player;
	
	public static int totalScores = 0;
	public static string totalScoresReg;
	public static int currentScores = 0;
	public static int InfinityHighScores = 0;
	
	public static int InfinityHighRank = 1;
	
	public static int leardBoardMinScore = 0;
	
	public static GameObject miss;
	
	private static Transform _playerTransform 		= null;
	private static MaterialFlash _playerMaterialFlash 	= null;
	
	public static Transform target;
	
	//技能:死亡判决
	public static int BuySkillDeathWarrantMoney = 800;
	public static int SkillDeathWarrant;
	/// <summary>
	/// CDn is the cooldown at skill level n, which getSkillDeathWarrantCD returns. The other skills
	/// follow the same pattern.
	/// </summary>
	public static int SkillDeathWarrantCD1 	= 20;
	public static int SkillDeathWarrantCD2 	= 20;
	public static int SkillDeathWarrantCD3 	= 20;
	public static int SkillDeathWarrantCD4 	= 18;
	public static int SkillDeathWarrantCD5 	= 15;
	
	//技能:电子干扰
	public static int BuySkillElectronicInterferenceMoney = 800;
	public static int SkillElectronicInterference;
	public static int SkillElectronicInterferenceCD1 	= 20;
	public static int SkillElectronicInterferenceCD2 	= 20;
	public static int SkillElectronicInterferenceCD3 	= 20;
	public static int SkillElectronicInterferenceCD4 	= 18;
	public static int SkillElectronicInterferenceCD5 	= 15;
	
	/// <summary>
	/// The second count and its string are used while NGUIManager.startInfinity is set, so infinity
	/// runs keep their skill stock apart from the normal game.
	/// </summary>
	public static int skillElectronicNum;
	public static string skillElectronicNumReg;
	public static int skillElectronicNum2;
	public static string skillElectronicNum2Reg;
	//技能:裂变
	public static int BuySkillFissionMoney = 800;
	public static int SkillFission;
	public static int SkillFissionCD1 	= 20;
	public static int SkillFissionCD2 	= 20;
	public static int SkillFissionCD3 	= 20;
	public static int SkillFissionCD4 	= 20;
	public static int SkillFissionCD5 	= 20;
	
	public static int skillFissionNum;
	public static string skillFissionNumReg;
	public static int skillFissionNum2;
	public static string skillFissionNum2Reg;

	//技能:一键修复
	public static int BuySkillSelfHealingMoney = 800;
	public static int SkillSelfHealing;
	public static int SkillSelfHealingCD1 	 = 30;
	public static int SkillSelfHealingCD2 	 = 30;
	public static int SkillSelfHealingCD3 	 = 30;
	public static int SkillSelfHealingCD4 	 = 25;
	public static int SkillSelfHealingCD5 	 = 20;
	
	public static int skillSelfHealingNum;
	public static string skillSelfHealingNumReg;
	public static int skillSelfHealingNum2;
	public static string skillSelfHealingNum2Reg;
	//技能:无敌护盾
	public static int BuySkillShieldMoney = 800;
	public static int SkillShield;
	public static int SkillShieldCD1 	= 20;
	public static int SkillShieldCD2 	= 20;
	public static int SkillShieldCD3 	= 20;
	public static int SkillShieldCD4 	= 20;
	public static int SkillShieldCD5 	= 20;
	
	public static int skillShieldNum;
	public static string skillShieldNumReg;
	public static int skillShieldNum2;
	public static string skillShieldNum2Reg;
	
	/// <summary>
	/// The getter reparses the encoded string on every read and overwrites the plain field. The
	/// setter writes both and calls Save.SaveSkillNum, so every assignment, including ++, also
	/// saves. The three properties below work the same way.
	/// </summary>
	public static int SkillElectronicNum{
		get { 
			if (NGUIManager.startInfinity) {
				skillElectronicNum2=int.Parse( MD5Code.Decode(skillElectronicNum2Reg));
				return skillElectronicNum2; 
			}else {
				skillElectronicNum=int.Parse( MD5Code.Decode(skillElectronicNumReg));
				return skillElectronicNum; 
			}
		} 
        set {
			if (NGUIManager.startInfinity) {
				skillElectronicNum2 = value;
				skillElectronicNum2Reg=MD5Code.Encode(skillElectronicNum2.ToString()); 
			}
			else {
				skillElectronicNum = value;
				skillElectronicNumReg=MD5Code.Encode(skillElectronicNum.ToString());
			}
			Save.SaveSkillNum();
		}
    }

    public static int SkillFissionNum{
		get { 
			if (NGUIManager.startInfinity) {
				skillFissionNum2=int.Parse( MD5Code.Decode(skillFissionNum2Reg));
				return skillFissionNum2; 
			}else {
				skillFissionNum=int.Parse( MD5Code.Decode(skillFissionNumReg));
				return skillFissionNum; 
			}
		} 
        set {
			if (NGUIManager.startInfinity) {
				skillFissionNum2 = value;
				skillFissionNum2Reg=MD5Code.Encode(skillFissionNum2.ToString()); 
			}
			else {
				skillFissionNum = value;
				skillFissionNumReg=MD5Code.Encode(skillFissionNum.ToString());
			}
			Save.SaveSkillNum();
		}
    }

    public static int SkillSelfHealingNum{
		get { 
			if (NGUIManager.startInfinity) {
				skillSelfHealingNum2=int.Parse( MD5Code.Decode(skillSelfHealingNum2Reg));
				return skillSelfHealingNum2; 
			}else {
				skillSelfHealingNum=int.Parse( MD5Code.Decode(skillSelfHealingNumReg));
				return skillSelfHealingNum; 
			}
		} 
        set {
			if (NGUIManager.startInfinity) {
				skillSelfHealingNum2 = value;
				skillSelfHealingNum2Reg=MD5Code.Encode(skillSelfHealingNum2.ToString()); 
			}
			else {
				skillSelfHealingNum = value;
				skillSelfHealingNumReg=MD5Code.Encode(skillSelfHealingNum.ToString());
			}
			Save.SaveSkillNum();
		}
    }

    public static int SkillShieldNum{
		get { 
			if (NGUIManager.startInfinity) {
				skillShieldNum2=int.Parse( MD5Code.Decode(skillShieldNum2Reg));
				return skillShieldNum2; 
			}else {
				skillShieldNum=int.Parse( MD5Code.Decode(skillShieldNumReg));
				return skillShieldNum; 
			}
		} 
        set {
			if (NGUIManager.startInfinity) {
				skillShieldNum2 = value;
				skillShieldNum2Reg=MD5Code.Encode(skillShieldNum2.ToString()); 
			}
			else {
				skillShieldNum = value;
				skillShieldNumReg=MD5Code.Encode(skillShieldNum.ToString());
			}
			Save.SaveSkillNum();
		}
    }
	
	
	/// <summary>
	/// Length of the PowerLevelFullPower boost, in seconds.
	/// </summary>
	public float fullPowerDuration = 20;
	
	/// <summary>
	/// Unlike the skill counts, setting Money saves nothing and applies no cap; AddGoldCoin adds
	/// the cap. Each Money -= x decodes once and encodes once.
	/// </summary>
	public static int Money{
		get{
			money=int.Parse(MD5Code.Decode(moneyReg));
			return money;
		}
		set{
			money=value;
			moneyReg=MD5Code.Encode(money.ToString());
		}
	}
	public static int Life{
		get{
			life=int.Parse(MD5Code.Decode(lifeReg));
			return life;
		}
		set{
			life=value;
			lifeReg=MD5Code.Encode(life.ToString());
		}
	}
	public static int TotalScores {
	get {	
		totalScores=int.Parse(MD5Code.Decode(totalScoresReg));	
		return totalScores; 
		}
		set{
			totalScores = value;
			totalScoresReg=MD5Code.Encode(totalScores.ToString());
		}
	}
	
	
	
	public void Awake () {
		// Seeds the string so Life can be read before NewPlayerData sets a real value.
		lifeReg=MD5Code.Encode("0");
	}
	
	
	public void Start () {
		_attribute = new Attribute[6];
		// Keeps this object across scene loads, so the instance that runs the FullPowerTimer
		// invoke survives level changes.
		DontDestroyOnLoad(gameObject);
	}
	
	//判断买几个道具
	public static int isBuyCount(){
		int count=0;
		if (IsBuySkillShield()) {
			count++;
		}
		if (IsBuySkillElectronicInterference()) {
			count++;
		}
		if (IsBuySkillFission()) {
			count++;
		}
		if (IsBuySkillSelfHealing()) {
			count++;
		}
		if (Money>=attributePrice[0]*(_attribute[Index].POW+1)&&!AttributePOWIsFull()) {
			count++;
		}
		if (Money>=attributePrice[1]*(_attribute[Index].DEX+1)&&!AttributeDEXIsFull()) {
			count++;
		}
		if (Money>=attributePrice[2]*(_attribute[Index].DEF+1)&&!AttributeDEFIsFull()) {
			count++;
		}
		if (!PowerLevelIsFull()&&Money>=propPrice[0]+(PowerLevel)*200) {
			count++;
		}
		if (!LifeIsFull()&&Money>=propPrice[1]) {
			count++;
		}
		
		return count;
		
	}
	
	public static void NewPlayerData() {
		// Levels before NeedBuyLevel and infinity runs start with MaxLift lives (3 by default).
		// Later levels start with 2.
		if (UIManager._levelIndex < NeedBuyLevel||isInfinity) {
			Life = MaxLift;
		} else {
			Life = 2;
		}
		Health = MAXHEALTH;
		powerType = PowerType.FIRETYPE_M;
		TotalScores = 0;
	}
	
	//计算属性
	public static void CalculateAttribute() {
		switch (Index) {
		case 0:
			Power=_attribute[Index].POW * PowerLevel;//power1＝pow1
			Miss=_attribute[Index].DEX*6;
			Armoured=_attribute[Index].DEF*2;
			break;
		case 1:
			Power=(int)(_attribute[Index].POW*PowerLevel*1.1f);//power2＝pow2＊1.1
			Miss=_attribute[Index].DEX*12;
			Armoured=_attribute[Index].DEF*2;
			break;
		case 2:
			Power=(int)(_attribute[Index].POW*PowerLevel*1.2f);//power3＝pow3＊1.2
			Miss=_attribute[Index].DEX*6;
			Armoured=_attribute[Index].DEF*4;
			break;
		case 3:
			Power=(int)(_attribute[Index].POW*PowerLevel*1.3f);//power4＝pow4＊1.3
			Miss=_attribute[Index].DEX*6;
			Armoured=_attribute[Index].DEF*2;
			break;
		case 4:
			Power=(int)(_attribute[Index].POW*PowerLevel*1.4f);//power5＝pow5＊1.4
			Miss=_attribute[Index].DEX*6;
			Armoured=_attribute[Index].DEF*2;
			break;
		case 5:
			Power=(int)(_attribute[Index].POW*PowerLevel*1.5f);//power6＝pow6＊1.5
			Miss=_attribute[Index].DEX*6;
			Armoured=_attribute[Index].DEF*4;
			break;
		default:
			break;
		}
	}
	
	public static int getDamage() {
		return _attribute[Index].DAMAGE;
	}
	
	/// <summary>
	/// Returns a field of the first _attribute entry, chosen by Index. Index 4 and above gives 0.
	/// </summary>
	public static int getPrimeAttribute() {
		switch (Index) {			
					case 0:
					return _attribute[0].DEX;
					case 1:
					return _attribute[0].POW;						
					case 2:
					return _attribute[0].DEF;	
					case 3:
					return _attribute[0].DEF;	
					case 4:
					return 0;
					case 5:
					return 0;
					case 6:
					return 0;
					default:
					break;
			}
		
		return 0;
	}
	
	/// <summary>
	/// Temporarily maxes power for fullPowerDuration seconds, then restores the saved level.
	/// realPowerLevel is 0 while no boost runs, so calling again before the timer fires keeps the
	/// level saved by the first call, which that timer restores.
	/// </summary>
	public void PowerLevelFullPower() {
		if (realPowerLevel == 0) {
			realPowerLevel = PowerLevel;
		}
		PowerLevel = fullPower;
		// Power follows PowerLevel only when the attributes are worked out again.
		CalculateAttribute();
		Invoke("FullPowerTimer", fullPowerDuration);
	}
	
	private void FullPowerTimer() {
		// CancelInvoke drops any later pending call. With two boosts in a row, the level returns
		// when the first call's timer fires, fullPowerDuration after that call.
		CancelInvoke("FullPowerTimer");
		PowerLevel = realPowerLevel;
		realPowerLevel = 0;
		CalculateAttribute();
	}
	
	//花钱
	public static void DownMoney(int _money){
		// There is no balance check, so a larger amount leaves Money below zero.
		Money = Money - _money;
	}
	
	//属性值是否满级
	public static bool AttributePOWIsFull(){
		
		if (_attribute[Index].POW >= attributeMaxLevel) {
			return true;
		}
		return false;
	}
	
	public static bool AttributeDEXIsFull() {
		if (_attribute[Index].DEX >= attributeMaxLevel) {
			return true;
		}
		return false;
	}
	
	public static bool AttributeDEFIsFull() {
		if (_attribute[Index].DEF >= attributeMaxLevel) {
			return true;
		}
		return false;
	}
	
	//属性提升
	public static void AddAttributePOW() {
		// Raises the level first, then charges the price times the new level, which is the
		// price*(level+1) that isBuyCount tested. Neither the balance nor attributeMaxLevel is
		// checked here. Because Attribute is a struct held in an array, the ++ changes the stored
		// element itself. The DEX and DEF versions below work the same way.
		_attribute[Index].POW++;
		Money -= attributePrice[0] * _attribute[Index].POW;
	}
	
	public static void AddAttributeDEX() {
		_attribute[Index].DEX++;
		Money -= attributePrice[1] * _attribute[Index].DEX;
	}
	
	public static void AddAttributeDEF() {
		_attribute[Index].DEF++;
		Money -= attributePrice[2] * _attribute[Index].DEF;
	}
	
	public static Attribute GetAttribute() {
		return _attribute[Index];
	}
	
	//点燃提升
	public static bool PowerUp() {
		if (PowerLevel < 5) {
			PowerLevel++;
			// Charges 800 plus 200 per level held before the step, so 2 to 3 costs 800 + 2*200 =
			// 1200, matching the check in isBuyCount.
			Money -= propPrice[0] + (PowerLevel - 1) * 200;
			return true;
		}
		else {
			return false;
		}
	}
	
	public static bool PowerDown() {
		// The level never drops below 1.
		if (PowerLevel > 1) {
			PowerLevel--;
			return true;
		}
		else {
			return false;
		}
	}
	
	public static bool PowerLevelIsFull() {
		if (PowerLevel >= 5) {
			return true;
		}
		return false;
	}
	
	//生命提升
	public static bool LifeIsFull() {
		if (Life >= MaxLift) {
			return true;
		}
		return false;
	}
	
	public static bool LifeUp() {
		// Adds one life for propPrice[1] without checking the balance, and refuses at MaxLift.
		if (Life < MaxLift) {
			Life++;
			Money -= propPrice[1];
			return true;
		}
		else {
			return false;
		}
	}
	
	public static bool LifeDown() {
		// Refuses at one life, so Life never reaches 0 here. PlaneCtrl.PlaneDead treats false as
		// the last life and opens the buy screen.
		if (Life > 1) {
			Life--;
			return true;
		}
		else {
			return false;
		}
	}
	
	//伤害
	public static bool ApplyDamage(int damage){
		// Damage counts only in PlaneWar, so the entry, invincible and shield phases take none.
		// The player transform and its flash component are found once by the Player tag and then
		// cached.
		if (planeState != PlaneState.PlaneWar) {
			return false;
		}
		if (_playerTransform == null) {
			_playerTransform = GameObject.FindWithTag("Player").transform;
		}
		
		int rand = Random.Range(0, 100);
		
		if (rand > Miss) {
		
		if (_playerMaterialFlash == null) {
			_playerMaterialFlash = _playerTransform.GetComponent<MaterialFlash>();
		}
		_playerMaterialFlash.Flash();
				
			if(Health > 0) {
				//effective damage
				if (damage - Armoured > (int)(damage * 0.2f)) {
					Health -= damage - Armoured;
				}else {
					Health -= (int)(damage * 0.2f);
				}
				
				if(Health <= 0) {
					Health = 0;
				//play death state
					planeState = PlaneState.PlaneDead;
				// The caches are cleared at death because the plane from the next PlaneBirth is a
				// new object.
				_playerTransform = null;		
				_playerMaterialFlash = null;	
				}else {				
					GameRunPanel.self.ShowDefendSkillTip();
				}
			}
		}else {
			
		if (_playerMaterialFlash == null) {
			_playerMaterialFlash = _playerTransform.GetComponent<MaterialFlash>();
		}
		_playerMaterialFlash.MissFlash();	

		// A dodged hit spawns the miss marker 3 units ahead of the current Player.
		Instantiate(miss , 
			        Player.transform.position           +
			        Player.transform.forward.normalized * 3.0f  ,  Quaternion.identity
				);
		}
		
		return false;
	}
	
	//生命百分比
	public static float HealthRatio() {
		// The float cast keeps the ratio from truncating to 0 or 1.
		return (float)Health / MAXHEALTH;
	}
	
	public static void HealthMax() {
		Health = MAXHEALTH;
	}
	
	public static bool UpHealth(int val) {
		// Heals up to MAXHEALTH, and returns false with no change when health is already full.
		if (Health < MAXHEALTH) {
			Health += val;
			if(Health > MAXHEALTH) {
				Health = MAXHEALTH;
			}
			return true;
		}
		return false;
	}
	
	public static bool InspectState() {
		if (planeState == PlaneState.PlaneInvincible || planeState == PlaneState.PlaneWar) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Spawns the current plane 30 units below and 10 behind the object named Control, measured in
	/// Control's own axes, and parents it there; PlaneCtrl's sideways movement relies on that
	/// parent. The new plane starts flying in, with attributes recomputed and bullets back at level
	/// 1.
	/// </summary>
	public static void PlaneBirth() {
	    GameObject control=GameObject.Find("Control");
		print("PlaneMaster.Index:"+Index);
		Player = (GameObject)Instantiate(plane[Index], 
								control.transform.position-control.transform.rotation*new Vector3(0.0f, 30, 10), 
				 				control.transform.rotation);
		Player.transform.parent=control.transform;
		planeState = PlaneState.PlaneIntoScreen;
		CalculateAttribute();
		BulletLevel = 1;
		isReviveInvincible=false;
	}
	
	public void AddGoldCoin(int coins) {
		Money += coins;
		// Caps the balance at 99999.
		if (Money > 99999) {
			Money = 99999;
		}
	}
	
	public static void AddScores(int scores) {
		// Adds nothing in infinity mode, while AddScoresAfterTrigger adds in every mode. Both cap
		// the total at 9999999.
		if(!isInfinity)
		{
			TotalScores += scores;
			if (TotalScores > 9999999) {
				TotalScores = 9999999;
			}
		}
		
	}
	//消灭敌机加分
	public static void AddScoresAfterTrigger(int scores) {
			TotalScores += scores;
			if (TotalScores > 9999999) {
				TotalScores = 9999999;
			}
	}
	
	//技能1:死亡判决 如果学习了死亡判决，会返回其升级后需等待的时间，否则返回０
	public static int getSkillDeathWarrantCD() {
		switch(SkillDeathWarrant)
		{
		case 1:
			return SkillDeathWarrantCD1;
		case 2:
			return SkillDeathWarrantCD2;
		case 3:
			return SkillDeathWarrantCD3;
		case 4:
			return SkillDeathWarrantCD4;
		case 5:
			return SkillDeathWarrantCD5;
		}
		return 0;
	}
	
	public static bool IsBuySkillDeathWarrant(){
		// The next level costs 800 plus 200 per level held, so 2 to 3 costs 1200, and level 5 is
		// the top. UpSkillDeathWarrant charges the same amount without checking either. The other
		// skills below use the same pricing.
		if (Money < (BuySkillDeathWarrantMoney + SkillDeathWarrant * 200)){
			return false;
		}
		if (SkillDeathWarrant >= 5){
			return false;
		}
		return true;
	}
	
	//升级死亡判决
	public static void UpSkillDeathWarrant() {
		Money-=BuySkillDeathWarrantMoney+SkillDeathWarrant*200;
		SkillDeathWarrant++;
	}
	
	public static void DeathWarran(){
		// Hands the skill to the PlaneSkill component on the plane that PlaneBirth spawned.
		Player.GetComponent<PlaneSkill>().SkillDeathWarrant();
	}
	
	//技能2:电子干扰
	//如果学习了电子干扰，会返回其升级后需等待的时间，否则返回０
	public static int getSkillElectronicInterferenceCD() {
		switch(SkillElectronicInterference)
		{
		case 1:
			return SkillElectronicInterferenceCD1;
		case 2:
			return SkillElectronicInterferenceCD2;
		case 3:
			return SkillElectronicInterferenceCD3;
		case 4:
			return SkillElectronicInterferenceCD4;
		case 5:
			return SkillElectronicInterferenceCD5;
		}
		return 0;
	}
	
	public static bool IsBuySkillElectronicInterference(){
		if (Money < (BuySkillElectronicInterferenceMoney + SkillElectronicInterference * 200)){
			return false;
		}
		if (SkillElectronicInterference >= 5){
			return false;
		}
		return true;
	}
	
	//升级电子干扰
	public static void UpSkillElectronicInterference() {
		Money-=BuySkillElectronicInterferenceMoney+SkillElectronicInterference*200;
		SkillElectronicInterference++;
	}
	
	public static void ElectronicInterference(){
		Player.GetComponent<PlaneSkill>().SkillElectronicInterference();
	}
	
	//技能3:裂变
	public static int getSkillFissionCD() {
		switch(SkillFission)
		{
		case 1:
			return SkillFissionCD1;
		case 2:
			return SkillFissionCD2;
		case 3:
			return SkillFissionCD3;
		case 4:
			return SkillFissionCD4;
		case 5:
			return SkillFissionCD5;
		}
		return 0;
	}
	
	public static bool IsBuySkillFission(){
		if (Money < (BuySkillFissionMoney + SkillFission * 200)){
			return false;
		}
		if (SkillFission >= 5){
			return false;
		}
		return true;
	}
	
	//升级裂变
	public static void UpSkillFission() {
		Money-=BuySkillFissionMoney+SkillFission*200;
		SkillFission++;
	}
	
	public static void Fission(){
		Player.GetComponent<PlaneSkill>().SkillFission();
	}
	
	//技能4:一键修复
	public static int getSkillSelfHealingCD() {
		switch(SkillSelfHealing)
		{
		case 1:
			return SkillSelfHealingCD1;
		case 2:
			return SkillSelfHealingCD2;
		case 3:
			return SkillSelfHealingCD3;
		case 4:
			return SkillSelfHealingCD4;
		case 5:
			return SkillSelfHealingCD5;
		}
		return 0;
	}
	
	public static bool IsBuySkillSelfHealing(){
		if (Money < (BuySkillSelfHealingMoney + SkillSelfHealing * 200)){
			return false;
		}
		if (SkillSelfHealing >= 5){
			return false;
		}
		return true;
	}
	
	//升级一键修复
	public static void UpSkillSelfHealing() {
		Money-=BuySkillSelfHealingMoney+SkillSelfHealing*200;
		SkillSelfHealing++;
	}
	
	public static void SelfHealin(){
		Player.GetComponent<PlaneSkill>().SkillSelfHealing();
	}
	
	//技能5:无重护盾
	public static int getSkillShieldCD() {
		switch(SkillShield)
		{
		case 1:
			return SkillShieldCD1;
		case 2:
			return SkillShieldCD2;
		case 3:
			return SkillShieldCD3;
		case 4:
			return SkillShieldCD4;
		case 5:
			return SkillShieldCD5;
		}
		return 0;
	}
	
	public static bool IsBuySkillShield(){
		if (Money < (BuySkillShieldMoney + SkillShield * 200)){
			return false;
		}
		if (SkillShield >= 5){
			return false;
		}
		return true;
	}
	
	//升级无敌护盾
	public static void UpSkillShield() {
		Money-=BuySkillShieldMoney+SkillShield*200;
		SkillShield++;
	}
	
	public static void Shield(){
		Player.GetComponent<PlaneSkill>().SkillShield();
	}
}

/// <summary>
/// A value type, so changes must go to _attribute[Index] directly, as the Add helpers do. Changing
/// the copy that GetAttribute returns does not write back.
/// </summary>
public struct Attribute
{
	public int POW;
	public int DEX;
	public int DEF;
	public int DAMAGE;
	
	public Attribute(int pow, int dex, int def, int damage)
	{
		POW = pow;
		DEX = dex;
		DEF = def;
		DAMAGE = damage;
	}
}
