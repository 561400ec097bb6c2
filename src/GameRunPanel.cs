/*
 * In-game HUD. While the game is running, Update copies PlaneMaster counters into the labels, life
 * icons and health bar each frame. The four skill handlers spend a charge, or open the purchase
 * dialog when none remain. A tip banner suggests skills: UpdateSkillTip runs each second, starting
 * five seconds after enable. skillHitTime, canShowSkillTip and isSkillTipVisible gate it, so a tip
 * shows for about five seconds and the next one waits about 25 seconds after it hides.
 */
using UnityEngine;

public class GameRunPanel : MonoBehaviour
{

    /// <summary>
    /// Set in Start to the most recently started instance.
    /// </summary>
    public static GameRunPanel self;

    public UIButton skillElectronicBtn;

    public UIButton SkillFissionBtn;

    public UIButton SkillSelfHealingBtn;

    public UIButton SkillShieldBtn;

    public UISprite skillElectronicIcon;

    public UISprite SkillFissionIcon;

    public UISprite SkillSelfHealingIcon;

    public UISprite SkillShieldIcon;

    public UILabel life;

    public UIButton shopBtn;

    public UISlider HpBar;

    public UILabel money;

    public UILabel score;

	public UILabel health;

    public UILabel skill1Num;

    public  UILabel skill2Num;

    public  UILabel skill3Num;

    public  UILabel skill4Num;

    public UISprite life1;

    public UISprite life2;

    public UISprite life3;
	
	public GameObject rollMsg;
	
	public UILabel rollmsg;
	
	public UISprite girlIcon;

    /// <summary>
    /// Seconds after a tip hides, or the panel enables, before another tip is allowed.
    /// </summary>
    private float SkillHitDuration = 25;
	
    /// <summary>
    /// Seconds a shown tip stays up before updateSkillHitTimer hides it.
    /// </summary>
    private float SkillHitShowTime = 5;

    public UIPanel skillTip;

    public UILabel skillTipLabel;

    public UISprite skillTipIcon;

    public UISprite scoreBack;
    
    /// <summary>
    /// The skill methods index this from 1 to 4, so it needs at least five entries.
    /// </summary>
    public GameObject[] skillSoundEffect;
    public Transform HpBarFrom;
    public Transform HpBarTo;

    public Transform hpBack;

    public Texture[] hpTexture;

	string[] rollmsgs = new string[6]{
		"胜利在望，再加把劲吧！",
		"表现不错，继续加油，离大奖越来越近了。",
		"有没有人说你打飞机很厉害...",
		"棒极了，神挡杀神，佛挡杀佛！",
		"OH,You are amazing!",
        "对于打飞机来说，你真是天赋异禀啊!"
	};
	
	/// <summary>
	/// Static, so every instance shares it.
	/// </summary>
	public static bool isSkillTipVisible=false;

    private float skillHitTime;
    private bool canShowSkillTip;
    private int skillTipId;
    public UISprite skillTipAnim;
    public GameObject avatar;

    /// <summary>
    /// Computed once when the class initializes, from the screen height at that moment.
    /// </summary>
    public static Rect SkillTipRect = new Rect(0, Screen.height / 2f, 220, 40);


    private TextureManager avatarTexture;
    void Start()
    {
        self = this;
        // Versions 4 and 5 skip the account lookup and avatar loading, so avatarTexture stays null
        // for them; UpdateAvatar needs any other version.
        if (Master.GameVersion != 4 && Master.GameVersion != 5)
        {
            AccountManager.GetPlayerAccountInfo(); 
            avatarTexture = avatar.AddComponent<TextureManager>();
            avatarTexture.setTexture(avatar,AccountManager.myIconUrl);
        }
    }

    public void UpdateAvatar()
    {
        avatarTexture.setTexture(avatar,AccountManager.myIconUrl);
    }

    void OnEnable()
    {
        // Enabling restarts the 25-second wait and hides any tip left over from before.
        skillHitTime = Time.time;
        HideSkillTip();
        skillElectronicBtn.transform.localScale = Vector3.one;
        SkillFissionBtn.transform.localScale = Vector3.one;
        SkillSelfHealingBtn.transform.localScale = Vector3.one;
        SkillShieldBtn.transform.localScale = Vector3.one;
        skillTipAnim.gameObject.active = false;
        // Cancelled first, so that each enable leaves one repeating check, not one more.
        CancelInvoke("UpdateSkillTip");
        InvokeRepeating("UpdateSkillTip", 5, 1);
    }


	void Update()
	{
        if (Master.gameState != GameState.Running) return;
            updateSkillHitTimer();
			skill1Num.text = PlaneMaster.SkillElectronicNum.ToString();
			skill2Num.text = PlaneMaster.SkillFissionNum.ToString();
			skill3Num.text = PlaneMaster.SkillSelfHealingNum.ToString();
			skill4Num.text = PlaneMaster.SkillShieldNum.ToString();

            // The score and its backing show only in infinity mode.
            if (PlaneMaster.isInfinity)
            {
                score.enabled = true;
                scoreBack.enabled = true;
                score.text = PlaneMaster.TotalScores.ToString();
            }
            else
            {
                score.enabled = false;
                scoreBack.enabled = false;
            }
			money.text = PlaneMaster.Money.ToString();
			health.text = PlaneMaster.Health.ToString();
            // Health is read on a 0–100 scale: 75 gives a slider value of 0.75.
            HpBar.sliderValue = PlaneMaster.Health / 100f;
            // Icons dim from the top down. Life 3 lights all three and Life 2 dims the third. Life
            // 1 with Health 0 dims all three, since the first stays lit only while some health or
            // a spare life remains.
            if (PlaneMaster.Life == 3)
            {
                life3.color = new Color(1, 1, 1, 1);
            }
            else
            {
                life3.color = new Color(0.1f, 0.1f, 0.1f, 0.8f);
            }
            if (PlaneMaster.Life >= 2)
            {
                life2.color = new Color(1, 1, 1, 1);
            }
            else
            {
                life2.color = new Color(0.1f, 0.1f, 0.1f, 0.8f);
            }
            if (PlaneMaster.Life > 1 || (PlaneMaster.Life == 1 && PlaneMaster.Health > 0))
            {
                life1.color = new Color(1, 1, 1, 1);
            }
            else
            {
                life1.color = new Color(0.1f, 0.1f, 0.1f, 0.8f);
            }

            if (Input.GetKeyDown(KeyCode.Escape) && UIManager.UIStated == UIState.GameRun)
            {
                // Escape pauses only from the GameRun UI and only while the plane is fighting,
                // invincible or shielded.
                if (PlaneMaster.planeState == PlaneState.PlaneWar || PlaneMaster.planeState == PlaneState.PlaneInvincible || PlaneMaster.planeState == PlaneState.PlaneShield)
                {
                    NGUIManager.self.GamePause();
                }
            }


	}

    public void updateSkillHitTimer()
    {
        // Trace: a tip hidden at t=100 allows the next one after t=125; a tip shown at t=130 hides
        // after t=135, because showing resets skillHitTime.
        if (!canShowSkillTip && Time.time - skillHitTime > SkillHitDuration)
        {
			
            canShowSkillTip = true;

        }

        if (isSkillTipVisible && Time.time - skillHitTime > SkillHitShowTime)
        {
          
            HideSkillTip();
        }
    }


	public void ShowGetSkillAnim(int id)
	{
		// Ids 1 to 4 choose the button. A playing animation is not restarted, and other ids do
		// nothing.
		switch(id)
		{
			case 1:
				if (!skillElectronicBtn.animation.isPlaying)
				{
					skillElectronicBtn.animation.Play("getSkillAnim");
				}
			break;
			case 2:
				if (!SkillFissionBtn.animation.isPlaying)
				{
					SkillFissionBtn.animation.Play("getSkillAnim");
				}							
			break;
			case 3:
				if (!SkillSelfHealingBtn.animation.isPlaying)
				{
					SkillSelfHealingBtn.animation.Play("getSkillAnim");
				}				
			break;
			case 4:
				if (!SkillShieldBtn.animation.isPlaying)
				{
					SkillShieldBtn.animation.Play("getSkillAnim");
				}	
			break;		
		}
	}
	
    private void SkillElectronic()
    {
        // A charge is spent only while the plane is alive. With zero charges the purchase dialog
        // opens for skill 1, and a dead plane with charges does nothing. In every case the tip is
        // hidden and the all-empty check runs.
        if (PlaneMaster.planeState != PlaneState.PlaneDead && PlaneMaster.SkillElectronicNum > 0)
        {
            PlaneMaster.SkillElectronicNum--;
            PlaneMaster.ElectronicInterference();
            Instantiate(skillSoundEffect[1], transform.position, Quaternion.identity);
            //触发
        }
        else if (PlaneMaster.SkillElectronicNum <= 0)
        {
			BuySkill.skillId = 1;
			
			NGUIManager.self.DisplayBuySkillUI(); 
        }
		HideSkillTip();
		CheckSkillNum();
    }

    private void SkillFission()
    {
        if (PlaneMaster.planeState != PlaneState.PlaneDead && PlaneMaster.SkillFissionNum > 0)
        {
            PlaneMaster.SkillFissionNum--;
            PlaneMaster.Fission();
            Instantiate(skillSoundEffect[2], transform.position, Quaternion.identity);
            //触发
        }
        else if (PlaneMaster.SkillFissionNum <= 0)
        {
			BuySkill.skillId = 2;
			
			NGUIManager.self.DisplayBuySkillUI(); 
        }
		HideSkillTip();
		CheckSkillNum();
    }

    private void SkillSelfHealing()
    {
        if (PlaneMaster.planeState != PlaneState.PlaneDead && PlaneMaster.SkillSelfHealingNum > 0)
        {
            PlaneMaster.SkillSelfHealingNum--;
            PlaneMaster.SelfHealin();
            Instantiate(skillSoundEffect[3], transform.position, Quaternion.identity);
            //触发
        }
        else if (PlaneMaster.SkillSelfHealingNum <= 0)
        {
			BuySkill.skillId = 3;
			
			NGUIManager.self.DisplayBuySkillUI(); 
        }
		HideSkillTip();
		CheckSkillNum();
    }

    private void SkillShield()
    {
        // The shield also refuses while the plane is invincible or still entering the screen.
        if (PlaneMaster.planeState != PlaneState.PlaneInvincible && PlaneMaster.planeState != PlaneState.PlaneDead && PlaneMaster.planeState != PlaneState.PlaneIntoScreen && PlaneMaster.SkillShieldNum > 0)
        {
            PlaneMaster.SkillShieldNum--;
            PlaneMaster.Shield();
            Instantiate(skillSoundEffect[4], transform.position, Quaternion.identity);
            //触发
        }
        else if (PlaneMaster.SkillShieldNum <= 0)
        {
			
			BuySkill.skillId = 4;
			
			NGUIManager.self.DisplayBuySkillUI(); 
        }
		HideSkillTip();
		CheckSkillNum();
    }


	void ShowSkillTip(int skillid)
	{
        // Tip 5 skips the gate and can replace a visible tip; the others need the wait to be over
        // and no tip showing.
        if ((canShowSkillTip && !isSkillTipVisible)||skillid == 5)
        {
            skillTipId = skillid;
            switch (skillTipId)
            {
                case 1:
                    skillTipLabel.text = "致命打击!!";
                    skillTipIcon.spriteName = "导弹";
                    break;
                case 2:
                    skillTipLabel.text = "分裂攻击!!";
                    skillTipIcon.spriteName = "分身";
                    break;
                case 3:
                    skillTipLabel.text = "血量不足!!";
                    skillTipIcon.spriteName = "釉能补充";
                    break;
                case 4:
                    skillTipLabel.text = "开启护盾!!";
                    skillTipIcon.spriteName = "护罩";
                    break;
                case 5:
                    skillTipLabel.text = "领取超值礼包!!";
                    skillTipIcon.spriteName = "124";
                    break;
            }
			
			skillHitTime = Time.time;
			
			isSkillTipVisible=true;
			
            skillTipAnim.gameObject.active = true;
            // Slides the banner in to x -227.5; HideSkillTip slides it back out to x 100.
            TweenPosition.Begin(skillTip.gameObject, 0.5f, new Vector3(-227.5f, -150, 0)).method=UITweener.Method.EaseIn;

        }
		// Each request blocked during the wait moves skillHitTime back one second, so repeated
		// requests shorten the 25-second wait.
		if(!canShowSkillTip && !isSkillTipVisible){
			skillHitTime-=1;	
		}
		
	}
	
	void HideSkillTip()
	{
		// With no tip showing this does nothing, so a second call in a row has no effect; hiding
		// restarts the 25-second wait from now.
		if(isSkillTipVisible)
		{
            canShowSkillTip = false;
            isSkillTipVisible = false;
			skillHitTime=Time.time;
            TweenPosition.Begin(skillTip.gameObject, 0.5f, new Vector3(100, -150, 0)).method = UITweener.Method.EaseIn;
            skillTipAnim.gameObject.active = false;
		}
	}
	
	void OnSkillTipClick()
	{
		
        // Hiding first clears isSkillTipVisible, so the HideSkillTip call inside the skill method
        // has no effect.
        HideSkillTip();
		switch(skillTipId)
		{
		case 1:
			SkillElectronic();
			break;
		case 2:
			SkillFission();
			break;
		case 3:
			SkillSelfHealing();
			break;
		case 4:
			SkillShield();
			break;
        case 5:
            NGUIManager.self.DisplayBoxPromotUI(true);
            break;
		}
	}
	
	public void ShowRollMsg()
	{
		rollMsg.GetComponent<TweenPosition>().Reset();
		// Integer Random.Range excludes its upper bound, so this picks messages 0–5 and sprites
		// girl1 to girl6.
		rollmsg.text = rollmsgs[Random.Range(0, rollmsgs.Length)];
		girlIcon.spriteName = "girl" + (Random.Range(0,6) + 1).ToString();
		rollMsg.GetComponent<TweenPosition>().enabled = true;
	}

    public void CheckSkillNum()
    {
        // Only when all four counts are zero does it raise tip 5, which ignores the wait.
        if (PlaneMaster.SkillShieldNum == 0 && PlaneMaster.SkillElectronicNum == 0 && PlaneMaster.SkillSelfHealingNum == 0 && PlaneMaster.SkillFissionNum == 0)
        {
            ShowSkillTip(5);
        }
    }

    public void UpdateSkillTip()
    {
        // Order of checks: the shield tip below 50 health if a shield is held and the plane is not
        // invincible. Otherwise the healing tip below 30 if healing is held or no shield is.
        // Otherwise an attack tip for results 51–99, 49 out of 100. Example: Health 20 with no
        // shields and no healing gives the healing tip, and clicking it opens the purchase dialog.
        if (PlaneMaster.Health < 50 && PlaneMaster.SkillShieldNum > 0 && PlaneMaster.planeState != PlaneState.PlaneInvincible)
        {
            ShowSkillTip(4);
            if (!SkillShieldBtn.animation.isPlaying)
            {
                SkillShieldBtn.animation.Play("useSkillHit4");
            }
        }
        else if (PlaneMaster.Health < 30 && (PlaneMaster.SkillSelfHealingNum > 0 || PlaneMaster.SkillShieldNum == 0))
        {
            if (!SkillSelfHealingBtn.animation.isPlaying)
            {
                SkillSelfHealingBtn.animation.Play("useSkillHit3");
            }
            ShowSkillTip(3);
        }
        else if (Random.Range(0, 100) > 50)
        {
            ShowAttackSkillTip();
        }
    }

    public void ShowAttackSkillTip()
    {
        // Electronic is suggested when held, or when fission is not held either; fission appears
        // only with electronic empty and fission held.
        if (PlaneMaster.SkillElectronicNum > 0 || PlaneMaster.SkillFissionNum == 0)
        {
            ShowSkillTip(1);
            if (!skillElectronicBtn.animation.isPlaying)
            {
                skillElectronicBtn.animation.Play("useSkillHit1");
            }
        }
        else
        {
            ShowSkillTip(2);
            if (!SkillFissionBtn.animation.isPlaying)
            {
                SkillFissionBtn.animation.Play("useSkillHit2");
            }
        }
    }

    public void ShowDefendSkillTip()
    {
        // Results 6–9 pass, 40 percent. The shield is then chosen with a chance equal to Health in
        // percent (Health 80 gives 80%) unless the plane is invincible; otherwise healing is
        // chosen.
        if (Random.Range(0, 10) > 5)
        {
            if (Random.Range(0, 100) < PlaneMaster.Health && PlaneMaster.planeState != PlaneState.PlaneInvincible)
            {
                ShowSkillTip(4);
                if (!SkillShieldBtn.animation.isPlaying)
                {
                    SkillShieldBtn.animation.Play("useSkillHit4");
                }
            }
            else
            {
                if (!SkillSelfHealingBtn.animation.isPlaying)
                {
                    SkillSelfHealingBtn.animation.Play("useSkillHit3");
                }
                ShowSkillTip(3);
            }
        }
    }

    void OnShop()
    {
        // Records GameRun as the state to return to after the shop, and pauses the game.
        NGUIManager.self.HidePanel(NGUIManager.self.GameRunUI);
        NGUIManager.self.DisplayShopUI();
        Master.gameState = GameState.Pause;
        NGUIManager.PreUIState = UIState.GameRun;
    }

    void OnBox()
    {
        
        Master.gameState = GameState.Pause;
        NGUIManager.self.DisplayBoxPromotUI(true);

    }
}
