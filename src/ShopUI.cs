/*
 * Drives a shop panel with two pages, skills and plane attributes, and slides the two grids
 * sideways to switch between them. The static curPage remembers the open page between visits.
 * Every frame, Update refreshes the money, the tab buttons, prices, buy-button visibility and
 * five-node level bars from PlaneMaster, so purchases show up without any explicit refresh.
 * Purchase handlers upgrade through PlaneMaster when the player can pay. Otherwise they record the
 * wanted upgrade in PaytoUpSkill and open the recharge UI.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour {
    public UIButton skillButton;//販買技能按鈕
    public UIButton attributeButton;//購買屬性按鈕

    public UILabel money;//金錢
    //技能界面
    public UILabel skillShieldPrice;//護盾技能價格
    public UILabel skillElectronicPrice;//電子干擾技能價格
    public UILabel skillFissionPrice;//分裂技能價格
    public UILabel skillSelfHealingPrice;//自愈技能價格

    public UIButton buySkillShield;
    public UIButton buySkillElectronic;
    public UIButton buySkillFission;
    public UIButton buyillSelfHealing;


    //屬性界面
    public UILabel attri1Price;//attri1Price
    public UILabel attri2Price;//attri2Price
    public UILabel attri3Price;//attri3Price
   
    public UIButton buyAttri1;
    public UIButton buyAttri2;
    public UIButton buyAttri3;

    //技能屬性界面隱藏、顯示
    public static int curPage=1;//1為技能界面，2為屬性界面

    public GameObject skillGrid;
    public GameObject attributeGrid;

    //购买技能升级的策略接口
    public static SkillType PaytoUpSkill;

	void Start () {
	}

    /// <summary>
    /// Replays the slide for the remembered page so the grids settle where that page expects them.
    /// </summary>
    void OnEnable()
    {
        if (curPage == 1)
        {
            showSkillGrid();
        }
        else
        {
            showAttributeGrid();
        }
    }

	void Update () {
        money.text = PlaneMaster.Money.ToString();
	
        //顯示當前界面
        if (curPage == 1)
        {
            
            skillButton.transform.FindChild("BackGround");
            // The disabled tab marks the page being shown; the other tab stays clickable.
            skillButton.isEnabled = false;
            attributeButton.isEnabled = true;
        }
        else
        {
            skillButton.isEnabled = true ;
            attributeButton.isEnabled = false;
        }

        if (curPage == 1)
        {
            SetSkillPage();
        }
        else
        {
            SetAttriPage();
        }
	    // Escape only goes back while the store is the active UI state.
	    if(UIManager.UIStated==UIState.GameStore&&Input.GetKeyDown(KeyCode.Escape)){
             BackButtonClick();
        }
    }

    #region 技能界面
    void SetSkillPage()
    {
        //更新技能信息
        skillShieldPrice.text = "$" + (PlaneMaster.BuySkillShieldMoney + (PlaneMaster.SkillShield == 5 ? -800 : PlaneMaster.SkillShield * 200));
        skillElectronicPrice.text = "$" + (PlaneMaster.BuySkillElectronicInterferenceMoney + (PlaneMaster.SkillElectronicInterference == 5 ? -800 : PlaneMaster.SkillElectronicInterference * 200));
        skillFissionPrice.text = "$" + (PlaneMaster.BuySkillFissionMoney + (PlaneMaster.SkillFission == 5 ? -800 : PlaneMaster.SkillFission * 200));
        skillSelfHealingPrice.text = "$" +( PlaneMaster.BuySkillSelfHealingMoney + (PlaneMaster.SkillSelfHealing==5?-800:PlaneMaster.SkillSelfHealing*200));
        //獲取技能等級狀況
        if (PlaneMaster.SkillShield >= 5)
        {
            // Level 5 is the cap: at 5 or above the buy button is hidden.
            buySkillShield.gameObject.SetActiveRecursively(false);
        }
        else
        {
            buySkillShield.gameObject.SetActiveRecursively(true);
        }

        if (PlaneMaster.SkillElectronicInterference >= 5)
        {
            buySkillElectronic.gameObject.SetActiveRecursively(false);
        }
        else
        {
            buySkillElectronic.gameObject.SetActiveRecursively(true);
        }

        if (PlaneMaster.SkillFission >= 5)
        {
            buySkillFission.gameObject.SetActiveRecursively(false);
        }
        else
        {
            buySkillFission.gameObject.SetActiveRecursively(true);
        }

        if (PlaneMaster.SkillSelfHealing >= 5)
        {
            buyillSelfHealing.gameObject.SetActiveRecursively(false);
        }
        else
        {
            buyillSelfHealing.gameObject.SetActiveRecursively(true);
        }


        //更新技能强度
        SetLevelProgress(skillGrid.transform.FindChild("item1").gameObject, PlaneMaster.SkillShield);
        SetLevelProgress(skillGrid.transform.FindChild("item2").gameObject, PlaneMaster.SkillElectronicInterference);
        SetLevelProgress(skillGrid.transform.FindChild("item3").gameObject, PlaneMaster.SkillFission);
        SetLevelProgress(skillGrid.transform.FindChild("item4").gameObject, PlaneMaster.SkillSelfHealing);
    }

    #endregion
    #region 屬性界面
    /// <summary>
    /// Reads the attributes of the plane selected by PlaneMaster.Index, so the page follows
    /// whichever plane is current.
    /// </summary>
    void SetAttriPage()
    {
        
        // Price is attributePrice[k] times the next level, but times 5 at the cap. With
        // attributePrice[0] = 300: POW 2 shows $900 and POW 5 shows $1500.
        attri1Price.text = "$" + PlaneMaster.attributePrice[0] * (PlaneMaster._attribute[PlaneMaster.Index].POW == 5 ? PlaneMaster._attribute[PlaneMaster.Index].POW : PlaneMaster._attribute[PlaneMaster.Index].POW +1);
        attri2Price.text = "$" + PlaneMaster.attributePrice[1] * (PlaneMaster._attribute[PlaneMaster.Index].DEX == 5 ? PlaneMaster._attribute[PlaneMaster.Index].DEX : PlaneMaster._attribute[PlaneMaster.Index].DEX + 1);
        attri3Price.text = "$" + PlaneMaster.attributePrice[2] * (PlaneMaster._attribute[PlaneMaster.Index].DEF == 5 ? PlaneMaster._attribute[PlaneMaster.Index].DEF : PlaneMaster._attribute[PlaneMaster.Index].DEF + 1);

        // Button visibility comes from PlaneMaster's IsFull checks and not from the level numbers
        // used for the price.
        if (!PlaneMaster.AttributePOWIsFull())
        {
            buyAttri1.gameObject.SetActiveRecursively(true);
        }
        else
        {
            buyAttri1.gameObject.SetActiveRecursively(false);
        }
        if (!PlaneMaster.AttributeDEXIsFull())
        {
            buyAttri2.gameObject.SetActiveRecursively(true);
        }
        else
        {
            buyAttri2.gameObject.SetActiveRecursively(false);
        }
        if (!PlaneMaster.AttributeDEFIsFull())
        {
            buyAttri3.gameObject.SetActiveRecursively(true);
        }
        else
        {
            buyAttri3.gameObject.SetActiveRecursively(false);
        }
        //更新能力强度
        SetLevelProgress(attributeGrid.transform.FindChild("item1").gameObject, PlaneMaster._attribute[PlaneMaster.Index].POW);
        SetLevelProgress(attributeGrid.transform.FindChild("item2").gameObject, PlaneMaster._attribute[PlaneMaster.Index].DEX);
        SetLevelProgress(attributeGrid.transform.FindChild("item3").gameObject, PlaneMaster._attribute[PlaneMaster.Index].DEF);
    }

    #endregion

    #region 通用
    /// <summary>
    /// Expects children node1..node5 and a level from 0 to 5. Nodes 1..level get alpha 1 and the
    /// rest alpha 0, so level 3 lights node1-node3 and level 0 lights none.
    /// </summary>
    void SetLevelProgress(GameObject item, int level)
    {
        for (int i = 1; i <= level; i++)
        {
            item.transform.FindChild("node"+i).gameObject.GetComponent<UISprite>().alpha=1;
        }
        for (int i = level+1; i <= 5; i++)
        {
            item.transform.FindChild("node" + i).gameObject.GetComponent<UISprite>().alpha=0;
        }
    }
    #endregion
    #region UI按鈕響應函數 
    //跳到技能界面
    void showSkillGrid()
    {

        // Over 0.5 s the page being shown moves to x = 0 and the other moves two screen widths
        // away: the attribute grid to the right, the skill grid to the left.
        TweenPosition tp1 = TweenPosition.Begin(skillGrid, 0.5f, new Vector3(0,0,0));
        tp1.method = UITweener.Method.EaseInOut;

        TweenPosition tp2 = TweenPosition.Begin(attributeGrid, 0.5f, new Vector3(Screen.width*2,0,0));
        tp2.method = UITweener.Method.EaseInOut;
        // curPage changes at once, so Update starts refreshing the new page on the next frame
        // while the slide is still running.
        curPage = 1;
    }
    //跳到屬性界面
    void showAttributeGrid()
    {
        TweenPosition tp1 = TweenPosition.Begin(attributeGrid, 0.5f, new Vector3(0,0,0));
        tp1.method = UITweener.Method.EaseInOut;

        TweenPosition tp2 = TweenPosition.Begin(skillGrid, 0.5f, new Vector3(-Screen.width * 2, 0, 0));
        tp2.method = UITweener.Method.EaseInOut;
        curPage = 2;
    }

    /// <summary>
    /// Goes back by PreUIState: Null leads to the main menu, SelectPlane to plane selection, and
    /// anything else back into a running game. Afterwards GameStore is recorded as the previous
    /// state for the next screen.
    /// </summary>
    void BackButtonClick() {
       
            if (NGUIManager.PreUIState == UIState.Null) {
                NGUIManager.self.HidePanel(gameObject);
                NGUIManager.self.DisplayMainMenuUI();
            }
            else if (NGUIManager.PreUIState == UIState.SelectPlane)
            {
				NGUIManager.self.HidePanel(gameObject);
                NGUIManager.self.DisplayChoosePlane();
				
			}
            else{
                NGUIManager.self.HidePanel(gameObject);
                NGUIManager.self.DisplayGameRunUI();
                // Resuming play needs both UIManager.UIStated and Master.gameState set to running.
                UIManager.UIStated = UIState.GameRun;
                Master.gameState = GameState.Running;
            }
        
        NGUIManager.PreUIState = UIState.GameStore;
    }
    //升级护盾技能
    void UpSkillShield() {
        // Whether the player can pay is decided by PlaneMaster.IsBuySkillShield; the three other
        // skill handlers follow the same pattern.
        if (PlaneMaster.IsBuySkillShield())
        {
            PlaneMaster.UpSkillShield();
        }
        else {
            PaytoUpSkill = SkillType.Shield;
            NGUIManager.self.DisplayRechargeUI();
        }
    }
    //升级电子干扰技能
    void UpSkillElectronicInterference() {

        if (PlaneMaster.IsBuySkillElectronicInterference())
        {
            PlaneMaster.UpSkillElectronicInterference();
        }
        else {
            PaytoUpSkill = SkillType.ElectronicInterference;
            NGUIManager.self.DisplayRechargeUI();
        }
    }
    //升级分裂技能
    void UpSkillFission() {
        if (PlaneMaster.IsBuySkillFission())
        {
            PlaneMaster.UpSkillFission();
        }
        else {
            PaytoUpSkill = SkillType.Fission;
            NGUIManager.self.DisplayRechargeUI();
        }
    }
    //升级自愈技能
    void UpSkillSelfHealing() {
        if (PlaneMaster.IsBuySkillSelfHealing())
        {
            PlaneMaster.UpSkillSelfHealing();
        }
        else {
            PaytoUpSkill = SkillType.SelfHealing;
            NGUIManager.self.DisplayRechargeUI();
        }
    }
    //升级飞机属性POW
    void BuyAttribute1() {
        // Checks money against attributePrice[0] × (POW + 1), the same price the label shows below
        // the cap. Every successful add is followed by PlaneMaster.CalculateAttribute.
        if (PlaneMaster.Money >= PlaneMaster.attributePrice[0] * (PlaneMaster._attribute[PlaneMaster.Index].POW + 1))
        {
            PlaneMaster.AddAttributePOW();
            PlaneMaster.CalculateAttribute();
        }
        else {
            PaytoUpSkill = SkillType.AttributePOW;
            NGUIManager.self.DisplayRechargeUI();
        }
    }
    //升级飞机属性DEX
    void BuyAttribute2() {
        if (PlaneMaster.Money >= PlaneMaster.attributePrice[1] * (PlaneMaster._attribute[PlaneMaster.Index].DEX + 1))
        {
            PlaneMaster.AddAttributeDEX();
            PlaneMaster.CalculateAttribute();
        }
        else {
            PaytoUpSkill = SkillType.AttributeDEX;
            NGUIManager.self.DisplayRechargeUI();
        }
    }
    //升级飞机属性DEF
    void BuyAttribute3() { 
        if (PlaneMaster.Money >= PlaneMaster.attributePrice[2] * (PlaneMaster._attribute[PlaneMaster.Index].DEF + 1))
        {
            PlaneMaster.AddAttributeDEF();
            PlaneMaster.CalculateAttribute();
        }
        else {
            PaytoUpSkill = SkillType.AttributeDEF;
            NGUIManager.self.DisplayRechargeUI();
        }
    }

    //点击一键强化响应函数
    void OnOneKeyEnhance()
    {
        // Only the page being shown is checked. The "already at top level" dialog appears when
        // every skill, or every attribute of the current plane, is at 5.
        if (curPage == 1)
        {
            //判断是否全部技能已经满级，如果是则提示 
            if (PlaneMaster.SkillShield == 5 && PlaneMaster.SkillElectronicInterference == 5 && PlaneMaster.SkillFission == 5 && PlaneMaster.SkillSelfHealing == 5)
            {
                NGUIManager.self.DisplaySingleDialogUI("技能已强化到顶级!");
                return;
            }
        }
        else if (curPage == 2)
        {
            //判断是否全部属性已经满级，如果是则提示 
            if (PlaneMaster._attribute[PlaneMaster.Index].POW == 5 && PlaneMaster._attribute[PlaneMaster.Index].DEX == 5 && PlaneMaster._attribute[PlaneMaster.Index].DEF == 5)
            {
                NGUIManager.self.DisplaySingleDialogUI("当前战机已强化到顶级!");
                return;
            }
        }
        // No money check is made here; ActiveId is assigned before the payment call starts.
        PaymentManager.ActiveId = 8;
        PaymentManager.getInstance.PayOneKeyEnhance();
    }
#endregion
}
