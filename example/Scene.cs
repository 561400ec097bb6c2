/*
 * Builds the scene objects the game's scripts expect and lets typed taps reach them. Start gives
 * Engine the scene names and a loader, then has Engine run BuildFirstScene. That method makes the
 * lasting Manager object with its components and prefabs, a main camera, and the NGUIManager root.
 * BuildPanels creates each panel, stores it in NGUIManager's field of the same name, then the
 * panels are drawn and hidden. The helpers share one pattern: reuse or create objects by name, add
 * components, have Engine.Fill fill their fields, and give every object a renderer. At run time,
 * Find and Refuses read the static UI field, so they depend on the first scene having been built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part that Unity plays: the scenes as the scene files would hold them (objects, their
/// components, the fields the inspector fills, the named children the scripts look up). It holds
/// no rule of the game; every answer comes from the game's own classes.
/// </summary>
public static partial class Scene
{
	/// <summary>
	/// The build's scenes by index, as LoadinglevelUI names them, and the empty scene last.
	/// </summary>
	public static readonly string[] SceneNames = {"LevelManager","Level01_01","Level02_01","Level02_02","Level02_03",
		"Level03_01","Level03_02","Level03_03","Level04_01","Level04_02","Level04_03","Level05_01","Level05_02","Level05_03",
		"Level06_01","Level06_02","Level06_03","InfinitLevel","LevelNull"};

	/// <summary>
	/// Set by BuildFirstScene to the object tagged "Manager" that carries the game-wide components;
	/// the Buy buttons of the activation panels send their messages to it.
	/// </summary>
	public static GameObject Manager;
	/// <summary>
	/// Set in BuildFirstScene before BuildPanels runs, because Panel writes each new panel into
	/// this instance's fields; Panels reads those fields and Refuses uses its transform as the edge
	/// of what a tap may reach.
	/// </summary>
	public static NGUIManager UI;

	/// <summary>
	/// Loads the first scene, as the player starts the game.
	/// </summary>
	public static void Start()
	{
		// The name table and loader are handed over before the build; BuildFirstScene goes in as a
		// callback, so Engine decides when it runs.
		Engine.SceneNames = SceneNames;
		Engine.LoadScene = LoadScene;
		Engine.BuildScene(BuildFirstScene);
	}

	// ---- building blocks ----

	public static GameObject Obj(string name, GameObject parent, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			// A new child is reset to its parent's origin and rotation, so Path-built trees stack
			// at one point unless a caller moves them.
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		// A null tag leaves the object's default tag.
		if (tag != null)
			go.tag = tag;
		return go;
	}

	/// <summary>
	/// The object at path under root, made as needed, with every object of the path drawn.
	/// </summary>
	public static GameObject Path(GameObject root, string path)
	{
		GameObject go = root;
		// Each segment is one level: "level3/Stars/star1" reuses or makes level3, then Stars under
		// it, then star1.
		foreach (string name in path.Split('/'))
		{
			Transform child = go.transform.FindChild(name);
			go = child != null ? child.gameObject : Obj(name, go);
			// Dressing each step gives the whole path a renderer; calling Path again on an
			// existing path changes nothing, because Dress adds only where no Renderer exists.
			Dress(go);
		}
		return go;
	}

	/// <summary>
	/// Adds a component with its inspector fields filled as a scene fills them.
	/// </summary>
	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		// Fill runs on the component already attached, so the fields it fills belong to the live
		// object.
		Engine.Fill(c);
		return c;
	}

	public static Component Add(GameObject go, Type type)
	{
		// Builds AddComponent<type> by reflection, so Prefab and Panel can add components from
		// their Type arrays.
		Component c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
		Engine.Fill(c);
		return c;
	}

	public static T Add<T>(GameObject parent, string path) where T : Component
	{
		// Creates the path first, then adds T to the object at its end.
		return Add<T>(Path(parent, path));
	}

	/// <summary>
	/// n children named prefix+first.. each with a T.
	/// </summary>
	public static T[] Children<T>(GameObject parent, string prefix, int n, int first = 0) where T : Component
	{
		// With first = 1 and n = 5 the children are prefix1..prefix5; with the default first of 0
		// they are prefix0..prefix4.
		T[] list = new T[n];
		for (int i = 0; i < n; i++)
		{
			GameObject go = Path(parent, prefix + (i + first));
			// Every object already carries a Transform, so for T = Transform the existing one is
			// returned and nothing is added.
			list[i] = typeof(T) == typeof(Transform) ? (T)(Component)go.transform : Add<T>(go);
		}
		return list;
	}

	public static T[] Assets<T>(string prefix, int n) where T : UnityEngine.Object
	{
		// Names run prefix0..prefix(n-1); Assets<Texture>("laser", 4) asks for laser0..laser3.
		T[] list = new T[n];
		for (int i = 0; i < n; i++)
			list[i] = Engine.Asset<T>(prefix + i);
		return list;
	}

	/// <summary>
	/// Every object of the tree is drawn: it gets a renderer where it has none.
	/// </summary>
	public static void Dress(GameObject go)
	{
		// Any existing Renderer is kept; recursion covers children made before this call, not ones
		// added later.
		if (go.GetComponent<Renderer>() == null)
			go.AddComponent<MeshRenderer>();
		for (int i = 0; i < go.transform.childCount; i++)
			Dress(go.transform.GetChild(i).gameObject);
	}

	/// <summary>
	/// A prefab (an asset) carrying the components, filled and drawn.
	/// </summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		// Components are added in the given order, then the tree is dressed last, so whatever
		// objects exist after filling are drawn.
		GameObject go = Engine.Prefab(name);
		foreach (Type t in components)
			Add(go, t);
		Dress(go);
		return go;
	}

	public static Collider Box(GameObject go, Vector3 size)
	{
		// Reuses the collider that Prefab may already have added, so the size lands on that one
		// rather than on a second collider.
		Collider c = go.GetComponent<Collider>() ?? go.AddComponent<Collider>();
		c.size = size;
		return c;
	}

	// ---- the first scene: the objects that live through the whole game ----

	static void BuildFirstScene()
	{
		Manager = Obj("Manager", null, "Manager");
		Master master = Add<Master>(Manager);
		// Four player planes, Plane0..Plane3.
		master.p = new GameObject[4];
		for (int i = 0; i < master.p.Length; i++)
			master.p[i] = PlayerPlane("Plane" + i);
		master.exploed1 = Prefab("Explode", typeof(ParticleEmitter));
		master.exploedSound1 = Prefab("ExplodeSound", typeof(AudioSource), typeof(SoundEffect));
		master.miss = Prefab("Miss", typeof(ParticleEmitter));
		Add<PlaneMaster>(Manager);
		Add<UIManager>(Manager);
		// Added without Engine.Fill, so every field this component needs is set by hand on the
		// lines below.
		SoundBackground sound = Manager.AddComponent<SoundBackground>();
		sound.bgMain = Engine.Asset<AudioClip>("bgMain");
		sound.bgBoss = Engine.Asset<AudioClip>("bgBoss");
		// bgLevel0, bgLevel1 and bgLevel2.
		sound.bgLevel = Assets<AudioClip>("bgLevel", 3);
		sound.audioSource = Manager.AddComponent<AudioSource>();
		Add<PaymentManager>(Manager);
		BulletMaster bullets = Manager.AddComponent<BulletMaster>();
		bullets.lineBullet = Prefab("LineBullet", typeof(LineBullet));
		// Gives the line bullet prefab a child named "bullet".
		Path(bullets.lineBullet, "bullet");
		bullets.LightBullet = Prefab("LightBullet", typeof(IBullet));
		bullets.GuideBullet = Prefab("GuideBullet", typeof(Guided), typeof(Collider));
		bullets.AmmoPref = Prefab("Ammo", typeof(Prop), typeof(Collider));
		bullets.AmmoPref.GetComponent<Prop>().isAmmo = true;
		bullets.AmmoPref.GetComponent<Prop>().bullet = SpecialBulletType.M;
		bullets._Laser1 = Prefab("Laser", typeof(LineRenderer), typeof(LaserContral), typeof(LaserTexture));
		bullets._Laser1.GetComponent<LaserContral>().LaserNode = Prefab("LaserNode");
		bullets._Laser1.GetComponent<LaserTexture>().texts = Assets<Texture>("laser", 4);
		// The hit texture goes on the flash object that LaserContral's filled ParticleFlash field
		// points to, with a particle emitter beside it.
		Add<LaserHitTexture>(bullets._Laser1.GetComponent<LaserContral>().ParticleFlash.gameObject).gameObject.AddComponent<ParticleEmitter>();
		bullets._ShadowObject = Prefab("Shadow");
		bullets.lineTex = Assets<Texture>("lineTex", 6);
		bullets.sectorTex = Assets<Texture>("sectorTex", 6);
		AwardMaster awards = Manager.AddComponent<AwardMaster>();
		awards.GoldCoin = Coin("GoldCoin", GoldValue.Value100);
		awards.SilverCoin = Coin("SilverCoin", GoldValue.Value50);
		awards.SkillFission = SkillProp("SkillFission", type.fensheng);
		awards.SkillMissile = SkillProp("SkillMissile", type.daodan);
		awards.SkillHealing = SkillProp("SkillHealing", type.selfheal);
		awards.SkillShield = SkillProp("SkillShield", type.wudi);
		// BulletMaster's ammo is M, the gun's first type (PlaneMaster.NewPlayerData); AwardMaster drops W.
		awards.Ammo = Prefab("AmmoW", typeof(Prop), typeof(Collider));
		awards.Ammo.GetComponent<Prop>().isAmmo = true;
		awards.Ammo.GetComponent<Prop>().bullet = SpecialBulletType.W;
		awards.Score = Prefab("Score", typeof(Prop), typeof(PropGUIGoldNum), typeof(Collider));
		// One value, 100, is both the prop's score and the number its label shows.
		awards.Score.GetComponent<Prop>().score = awards.Score.GetComponent<PropGUIGoldNum>().Num = 100;
		// A kill's score drops where the plane fell, at the top of the screen: it lasts until it has come down to the player.
		awards.Score.GetComponent<PropGUIGoldNum>().DestroyTimes = 15;
		Add<LotteryManager>(Manager);
		Add<DianJin>(Manager);
		Manager.AddComponent<PaymentUnityDemo>();
		Language language = Add<Language>(Manager);
		// Both language trees start inactive; Add<FontManager> below still attaches to them.
		language.managerCN.active = false;
		language.managerEN.active = false;
		FontManager font = Add<FontManager>(language.managerCN);
		font.prefabTextMesh = Prefab("TextMesh", typeof(TextMesh));
		// The English font manager shares the Chinese one's text prefab rather than getting its
		// own.
		Add<FontManager>(language.managerEN).prefabTextMesh = font.prefabTextMesh;
		// Dressed after all components are in place, so objects their fields created get renderers
		// too.
		Dress(Manager);

		// A separate root object rather than a child of Manager.
		Add<JavaInterface>(Obj("JavaInterface", null));
		// The community pages that NetworkManager names on fixed hosts: a setting points them at the
		// community stand-in's server on this machine (which listens where the same setting says).
		string community = Environment.GetEnvironmentVariable("COMMUNITY_SERVER_URL");
		if (!string.IsNullOrEmpty(community))
		{
			// BaseUrl keeps the setting without trailing slashes, while OnHost joins the setting
			// as given.
			NetworkManager.BaseUrl = community.TrimEnd('/');
			NetworkManager.NoticeUrl = OnHost(community, NetworkManager.NoticeUrl);
			NetworkManager.AwardIconUrl = OnHost(community, NetworkManager.AwardIconUrl);
			NetworkManager.NameUrl = OnHost(community, NetworkManager.NameUrl);
		}

		// Tagged MainCamera, the tag that Unity's main-camera lookup uses.
		GameObject camera = Obj("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>();

		Obj("UICamera", null).AddComponent<DontDestroyOnload>();

		GameObject root = Obj("NGUIManager", null);
		UI = root.AddComponent<NGUIManager>();
		BuildPanels(root);
		// Panels are dressed while still active, then every one is hidden, so no screen shows
		// until the game's code activates one.
		Dress(root);
		foreach (GameObject panel in Panels())
			panel.active = false;
	}

	// The url's path and query on that host (ending in /).
	static string OnHost(string host, string url)
	{
		return host + url.Substring(url.IndexOf('/', url.IndexOf("//") + 2) + 1);
	}

	public static GameObject Coin(string name, GoldValue value)
	{
		GameObject coin = Prefab(name, typeof(Prop), typeof(Collider));
		// The coin's value is its only difference from the other coin prefab.
		coin.GetComponent<Prop>().gold = value;
		return coin;
	}

	public static GameObject SkillProp(string name, type skill)
	{
		GameObject prop = Prefab(name, typeof(Prop), typeof(Collider));
		// Marks the prop as a skill pickup carrying that skill.
		prop.GetComponent<Prop>().isSkill = true;
		prop.GetComponent<Prop>().skill = skill;
		return prop;
	}

	/// <summary>
	/// The player's plane: flight, gun, skills, the hit flash and its hit box.
	/// </summary>
	static GameObject PlayerPlane(string name)
	{
		GameObject plane = Prefab(name, typeof(PlaneCtrl), typeof(PlaneShoot), typeof(PlaneSkill), typeof(MaterialFlash));
		// The "Player" tag and the 6-unit box make the plane findable and hittable.
		plane.tag = "Player";
		Box(plane, new Vector3(6, 6, 6));
		PlaneCtrl ctrl = plane.GetComponent<PlaneCtrl>();
		ctrl.explodeParticle = Prefab("PlaneExplode", typeof(ParticleEmitter));
		// ctrl.body is filled by Engine.Fill when PlaneCtrl is added, so it is set before this
		// line reads it.
		plane.GetComponent<MaterialFlash>().body = new Transform[] { ctrl.body.transform };
		plane.GetComponent<PlaneSkill>().shieldEffect.active = false;
		GameObject muzzle = plane.GetComponent<PlaneShoot>().muzzle;
		muzzle.AddComponent<Muzzle>();
		// The shield effect and the muzzle start hidden.
		muzzle.active = false;
		return plane;
	}

	/// <summary>
	/// The panels of NGUIManager, each with the component its screen runs on.
	/// </summary>
	public static IEnumerable<GameObject> Panels()
	{
		// Yields every non-null public GameObject field of NGUIManager; the order is whatever
		// reflection returns, which is also the order Status prints.
		foreach (System.Reflection.FieldInfo f in typeof(NGUIManager).GetFields())
			if (f.FieldType == typeof(GameObject) && f.GetValue(UI) is GameObject go)
				yield return go;
	}

	static GameObject Panel(string name, GameObject root, params Type[] components)
	{
		GameObject panel = Obj(name, root);
		foreach (Type t in components)
			Add(panel, t);
		// The panel name must match a public field of NGUIManager; GetField returns null
		// otherwise, and this call would throw.
		typeof(NGUIManager).GetField(name).SetValue(UI, panel);
		return panel;
	}

	static void BuildPanels(GameObject root)
	{
		GameObject p = Panel("ChooseLevelUI", root, typeof(ChooseLevelPanel));
		GameObject grid = p.GetComponent<ChooseLevelPanel>().levelsGrid;
		// level0 gets only the object itself; level1..level16 each also get a lock and
		// star1..star5.
		for (int i = 0; i <= 16; i++)
		{
			Path(grid, "level" + i);
			if (i > 0)
			{
				Path(grid, "level" + i + "/lock");
				for (int s = 1; s <= 5; s++)
					Path(grid, "level" + i + "/Stars/star" + s);
			}
		}
		Add<DragChooseLevel>(p, "Drag");
		ChooseLevelPanel levels = p.GetComponent<ChooseLevelPanel>();
		// These buttons send to the panel that holds the handler component.
		Button(levels.playBtn.gameObject, p, "PlayButtonClick");
		Button(levels.normalBtn.gameObject, p, "selectNormal");
		Button(levels.middleBtn.gameObject, p, "selectMiddle");
		Button(levels.difficultBtn.gameObject, p, "selectDifficult");

		p = Panel("ChoosePlaneUI", root, typeof(ChoosePlanePanel));
		ChoosePlanePanel planes = p.GetComponent<ChoosePlanePanel>();
		// ItemNum0..ItemNum3.
		planes.ItemNum = Children<UILabel>(p, "ItemNum", 4);
		planes.planeGrid._locks = Children<UISprite>(planes.planeGrid.gameObject, "lock", 4);
		Add<UISprite>(planes.nextBtn.gameObject, "Background");
		Add<UISprite>(planes.preBtn.gameObject, "Background");
		Add<DragChoosePlane>(p, "Drag");
		Button(planes.playBtn.gameObject, p, "PlayButtonClick");
		Button(planes.buyButton.gameObject, p, "BuyButtonClick");
		Button(planes.enhanceButton.gameObject, p, "OnEnhance");

		p = Panel("GameRunUI", root, typeof(GameRunPanel));
		GameRunPanel run = p.GetComponent<GameRunPanel>();
		foreach (UIButton b in new UIButton[] { run.skillElectronicBtn, run.SkillFissionBtn, run.SkillSelfHealingBtn, run.SkillShieldBtn })
			b.gameObject.AddComponent<Animation>();
		// Five sound prefabs, SkillSound0..SkillSound4.
		run.skillSoundEffect = new GameObject[5];
		for (int i = 0; i < run.skillSoundEffect.Length; i++)
			run.skillSoundEffect[i] = Prefab("SkillSound" + i, typeof(AudioSource), typeof(SkillSoundEffect));
		run.hpTexture = Assets<Texture>("hp", 3);
		run.rollMsg.AddComponent<TweenPosition>();
		Button(run.skillElectronicBtn.gameObject, p, "SkillElectronic");
		Button(run.SkillFissionBtn.gameObject, p, "SkillFission");
		Button(run.SkillSelfHealingBtn.gameObject, p, "SkillSelfHealing");
		Button(run.SkillShieldBtn.gameObject, p, "SkillShield");
		Button(run.shopBtn.gameObject, p, "OnShop");

		p = Panel("ShopUI", root, typeof(ShopUI));
		ShopUI shop = p.GetComponent<ShopUI>();
		for (int i = 1; i <= 4; i++)
			Children<UISprite>(Path(shop.skillGrid, "item" + i), "node", 5, 1);
		for (int i = 1; i <= 3; i++)
			Children<UISprite>(Path(shop.attributeGrid, "item" + i), "node", 5, 1);
		Button(shop.skillButton.gameObject, p, "showSkillGrid");
		Button(shop.attributeButton.gameObject, p, "showAttributeGrid");
		Button(shop.buySkillShield.gameObject, p, "UpSkillShield");
		Button(shop.buySkillElectronic.gameObject, p, "UpSkillElectronicInterference");
		Button(shop.buySkillFission.gameObject, p, "UpSkillFission");
		Button(shop.buyillSelfHealing.gameObject, p, "UpSkillSelfHealing");
		Button(shop.buyAttri1.gameObject, p, "BuyAttribute1");
		Button(shop.buyAttri2.gameObject, p, "BuyAttribute2");
		Button(shop.buyAttri3.gameObject, p, "BuyAttribute3");

		p = Panel("LeaderBoardUI", root, typeof(LeaderBoardUI));
		// score0..score8.
		p.GetComponent<LeaderBoardUI>().scoreLabels = Children<UILabel>(p, "score", 9);

		Panel("MainMenuUI", root, typeof(MainMenuUI));
		Panel("ConfirmNewUI", root, typeof(DialogAction));
		p = Panel("LoadingLevelUI", root, typeof(LoadinglevelUI));
		Button(p.GetComponent<LoadinglevelUI>().okBtn.gameObject, p, "EnterGame");
		// The level download server (version 6) that LevelAssetManager names: a setting points it at this machine.
		string levelServer = Environment.GetEnvironmentVariable("LEVEL_ASSET_SERVER_URL");
		// Applied only when the setting is non-empty; otherwise ServerUrl keeps its own value.
		if (!string.IsNullOrEmpty(levelServer))
			LevelAssetManager.ServerUrl = levelServer;
		Panel("GamePauseUI", root, typeof(ComfirmMainMenu));
		p = Panel("GameExitUI", root, typeof(ExitGameUI));
		p.GetComponent<ExitGameUI>().activityImg.AddComponent<TextureManager>();

		p = Panel("LevelCompleteUI", root, typeof(LevelCompleteUI));
		LevelCompleteUI complete = p.GetComponent<LevelCompleteUI>();
		// star0..star4 and awardNum0..awardNum4.
		complete.starts = Children<UISprite>(p, "star", 5);
		complete.awardNum = Children<UILabel>(p, "awardNum", 5);
		Button(complete.playBtn.gameObject, p, "PlayButtonClick");
		Button(complete.getAward.gameObject, p, "OnGetAward");

		Panel("MissionFailedUI", root, typeof(MissionFailedUI));
		Panel("NewMissionFailedUI", root, typeof(NewMissionFailedUI));
		Panel("BuyPlaneLifeUI", root, typeof(BuyPlaneLife));
		Panel("RechargeUI", root);
		Panel("BuySkillUI", root, typeof(BuySkill));
		Panel("BuyLevelUI", root, typeof(BuyLevel));
		p = Panel("UploadScoreUI", root, typeof(UploadScoreUI));
		Button(p.GetComponent<UploadScoreUI>().uploadBtn.gameObject, p, "RetryUpload");
		Panel("HelpUI", root);

		p = Panel("InfinityLevelUI", root, typeof(InfinityLevel));
		InfinityLevel infinity = p.GetComponent<InfinityLevel>();
		infinity.itemGrid = Path(p, "Rank/Grid").transform;
		// Thirty rows, Item1..Item30.
		LeaderboardRows(infinity.itemGrid.gameObject, 30);
		infinity.TDName = Add<TextMesh>(p, "TDName");

		p = Panel("ActiveGameUI", root);
		// Buy sends BuyLevel to Manager; Cancel sends HideActiveTip to the NGUIManager root
		// object.
		Button(p, "Buy", Manager, "BuyLevel");
		Button(p, "Cancel", root, "HideActiveTip");
		p = Panel("UploadResultUI", root, typeof(UploadScoreResult));
		UploadScoreResult result = p.GetComponent<UploadScoreResult>();
		result.animSprite.AddComponent<Animation>();
		Add<AwardIconManager>(result.awardList.gameObject);
		for (int i = 1; i <= 4; i++)
		{
			GameObject item = Path(result.awardList.gameObject, "item" + i);
			item.AddComponent<Animation>();
			item.AddComponent<MeshRenderer>();
			// Durations are 0.2, 0.4, 0.6 and 0.8 for item1..item4.
			item.AddComponent<AwordListItemAnim>().duration = 0.2f * i;
		}
		Panel("UploadActivityScoreResultUI", root, typeof(UploadActivityScoreResult));
		Panel("NoticeUI", root);
		Panel("BoxPromotUI", root, typeof(BoxPromotUI));
		Panel("ConfirmMainMenu", root, typeof(ComfirmMainMenu));
		Panel("AboutUI", root, typeof(AboutUI));

		p = Panel("LotteryUI", root, typeof(AudioSource), typeof(Shakeshake));
		Shakeshake shake = p.GetComponent<Shakeshake>();
		shake.awardPlane.AddComponent<Animation>();
		// item0..item7 under the award list.
		for (int i = 0; i < 8; i++)
			Path(shake.awardList, "item" + i);

		Panel("ComfirmLevelMode", root);
		p = Panel("ConfirmReviveUI", root, typeof(ConfirmRevive));
		p.GetComponent<ConfirmRevive>().awardIcon = Assets<Texture2D>("awardIcon", 3);
		p.GetComponent<ConfirmRevive>().awardBoard.AddComponent<TextureManager>();
		Button(p.GetComponent<ConfirmRevive>().uploadBtn.gameObject, p, "Upload");
		Button(p.GetComponent<ConfirmRevive>().leadboardBtn.gameObject, p, "LeadBoard");
		Panel("ComfirmDowloadJoyUI", root, typeof(ComfirmDowloadJoy));
		Panel("SingleDialogUI", root, typeof(SingleDialog));
		Panel("NetConnetingUI", root, typeof(NetConneting));
		Panel("ChargeCoinUI", root, typeof(ChargeCoinUI));
		// Panel returns the new panel, which goes straight to Button as the parent of its "Buy"
		// child.
		Button(Panel("PayActiveGameUI", root), "Buy", Manager, "BuyLevel360");
		Button(Panel("NewActiveGameUI", root, typeof(NewActiveGameUI)), "Buy", Manager, "BuyLevel");
		Panel("NewConfirmReviveUI", root, typeof(NewConfirmRevive));
		Panel("JoinActivityUI", root, typeof(JoinActivity));

		p = Panel("ActivityRoomsUI", root, typeof(ActivityRooms));
		ActivityRooms rooms = p.GetComponent<ActivityRooms>();
		rooms.ActivityRoom = Prefab("ActivityRoom", typeof(ActivityRoomInfo), typeof(ActivityRoom), typeof(UIDragCamera), typeof(UIButtonMessage));
		Path(rooms.ActivityRoom, "Content").AddComponent<UILabel>();
		Path(rooms.ActivityRoom, "Background").AddComponent<UISlicedSprite>();
		Path(rooms.ActivityRoom, "Icon");
		// Both arrays start empty.
		rooms.Rooms = new GameObject[0];
		rooms.defaultTexs = Assets<Texture2D>("room", 4);
		rooms.RoomsInfo = new ActivityRoomInfo[0];

		p = Panel("TeamLeadboardUI", root, typeof(TeamLeaderboard));
		TeamLeaderboard team = p.GetComponent<TeamLeaderboard>();
		team.itemGrid = Path(p, "Rank/Grid").transform;
		// Ten rows; each also gets a Tip label, and only Item1..Item3 get a name mesh.
		LeaderboardRows(team.itemGrid.gameObject, 10);
		for (int i = 1; i <= 10; i++)
			Add<UILabel>(team.itemGrid.gameObject, "Item" + i + "/Tip");
		for (int i = 1; i <= 3; i++)
			Add<TextMesh>(team.itemGrid.gameObject, "Item" + i + "/name");
		// Both leaderboards share one TextMesh object.
		team.TDName = infinity.TDName;

		Panel("QualitySettingUI", root, typeof(QualitySetting));
		Panel("GotoLevelModeUI", root, typeof(GotoLevelMode));
	}

	/// <summary>
	/// A button that sends functionName to target when clicked.
	/// </summary>
	static void Button(GameObject panel, string name, GameObject target, string functionName)
	{
		// The button object is reused or created at that name under the panel.
		Button(Path(panel, name), target, functionName);
	}

	static void Button(GameObject button, GameObject target, string functionName)
	{
		// Adds a new message component each call; a second call on the same object adds a second
		// one.
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
	}

	/// <summary>
	/// Why a tap cannot send that message to that object, or null. A tap reaches the UI only (the
	/// NGUIManager object and what lies under it); where buttons send that message to that object,
	/// one of them must be shown and enabled, as NGUI takes no click on a hidden or disabled button.
	/// </summary>
	public static string Refuses(GameObject target, string method)
	{
		// Walks up until it reaches the UI root or runs out of parents; null means the target lies
		// outside the UI tree.
		Transform t = target.transform;
		while (t != null && t != UI.transform)
			t = t.parent;
		if (t == null)
			return target.name + " takes no tap: a typed line reaches only the UI (NGUIManager and its panels)";
		List<UIButtonMessage> buttons = new List<UIButtonMessage>();
		// Every button message anywhere under the UI root, including ones on inactive panels.
		Collect(UI.transform, buttons);
		bool sent = false;
		foreach (UIButtonMessage b in buttons)
			if (b.functionName == method && (b.target != null ? b.target : b.gameObject) == target)
			{
				// The first matching button that is tappable allows the tap.
				if (Tappable(b.gameObject))
					return null;
				sent = true;
			}
		// Refused when matching buttons exist but none is tappable. When no button sends this
		// message, the tap is allowed, except OnClick sent to an object that is itself hidden or
		// disabled.
		if (sent || (method == "OnClick" && !Tappable(target)))
			return "the button that sends " + method + " to " + target.name + " is hidden or disabled";
		return null;
	}

	static bool Tappable(GameObject button)
	{
		UIButton b = button.GetComponent<UIButton>();
		// The object must be active; with no UIButton it counts as enabled.
		return button.active && (b == null || b.isEnabled);
	}

	static void Collect(Transform node, List<UIButtonMessage> buttons)
	{
		buttons.AddRange(node.GetComponents<UIButtonMessage>());
		for (int i = 0; i < node.childCount; i++)
			Collect(node.GetChild(i), buttons);
	}

	/// <summary>
	/// The active object at that path, as GameObject.Find gives it; "parent/name#n" is the n-th
	/// active child of that name (the rows that the game makes from one prefab share a name).
	/// </summary>
	public static GameObject Find(string path)
	{
		// Parses "parent/name#n" from its last '/' and last '#'.
		int hash = path.LastIndexOf('#'), slash = path.LastIndexOf('/'), n;
		// With no '/', a '#' before the last '/', or a non-number after '#', the whole text goes
		// to GameObject.Find unchanged.
		if (slash < 0 || hash < slash || !int.TryParse(path.Substring(hash + 1), out n))
			return GameObject.Find(path);
		GameObject parent = GameObject.Find(path.Substring(0, slash));
		string name = path.Substring(slash + 1, hash - slash - 1);
		// For "Grid/Item#2", counts active children named Item and returns the second; inactive
		// ones are skipped and not counted. With n of 0 or less, --n never reaches 0, so the
		// result is null.
		for (int i = 0; parent != null && i < parent.transform.childCount; i++)
		{
			GameObject child = parent.transform.GetChild(i).gameObject;
			if (child.name == name && child.active && --n == 0)
				return child;
		}
		return null;
	}

	static void LeaderboardRows(GameObject grid, int n)
	{
		// Rows Item1..Itemn, each with Score and Rank labels and an Award child.
		for (int i = 1; i <= n; i++)
		{
			Add<UILabel>(grid, "Item" + i + "/Score");
			Add<UILabel>(grid, "Item" + i + "/Rank");
			Path(grid, "Item" + i + "/Award");
		}
	}
}
