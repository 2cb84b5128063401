/*
 * Builds each scene of the game in code. Every builder makes the named objects, components, field
 * links and button listeners that the scripts expect, with nothing visual beyond plain Image
 * colors. Register hands the scene builders and the prefab builders to UnityHost under the paths
 * the game loads them by, with one unit prefab for each row of the unit table. Obj, Add, Txt and
 * Btn are the small helpers the builders share. Names matter, because other code finds objects by
 * name or tag, such as Panel_SceneChange, Text_Gold and PurchaseInfomationWindow.
 */
using System;
using EZ_Pooling;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scenes and assets as the Unity editor would hold them: the objects that the scripts
/// hold in fields, find or need, with their settings and button wiring, and no art.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Each scene is passed as its builder method, keyed by the name that LoadScene takes.
		UnityHost.RegisterScene("Splash", SplashScene);
		UnityHost.RegisterScene("Title", TitleScene);
		UnityHost.RegisterScene("PrepareStart", PrepareStartScene);
		UnityHost.RegisterScene("Purchase", PurchaseScene);
		UnityHost.RegisterScene("ADTest", ADTestScene);
		UnityHost.RegisterScene("C2TDemo", C2TDemoScene);
		UnityHost.RegisterScene("Battle", BattleScene);

		// Assets are keyed by the Resources path the game code loads, without an extension.
		UnityHost.RegisterAsset("Prefabs/UI/Button_Character", ButtonCharacter);
		UnityHost.RegisterAsset("Prefabs/UI/SelectStageButton", SelectStageButton);
		UnityHost.RegisterAsset("Prefabs/UI/PrepareScene_Level3dText", () => Obj("PrepareScene_Level3dText", null, true, typeof(TextMesh)));
		UnityHost.RegisterAsset("Prefabs/UI/PrepareScene_ClassIcon", () => Obj("PrepareScene_ClassIcon", null, true, typeof(Renderer)));
		// Each loop pass has its own m, so every material factory keeps its own name.
		foreach (string m in new[] { "1hand", "2hand", "bow", "dual", "punch", "spear", "ss" })
			UnityHost.RegisterAsset("Materials/" + m, () => new Material { name = m });
		UnityHost.RegisterAsset("Prefabs/Shot/Arrow", () => Shot<csShotBase>("Arrow").gameObject);
		UnityHost.RegisterAsset("Prefabs/Shot/PenetrationShot", PenetrationShot);
		UnityHost.RegisterAsset("Prefabs/Shot/BombArrow", BombArrow);
		// The unit table is read here, at registration, to learn which unit prefab names exist.
		tbUnitTable units = new tbUnitTable();
		units.Load(Resources.Load<TextAsset>("Tables/UnitTable"));
		// Every row registers a unit under its prefabName, which csBattleManager loads as
		// Prefabs/AdvancedCharacter/ plus that name.
		foreach (tbUnitTable.Row row in units.GetRowList())
			UnityHost.RegisterAsset("Prefabs/AdvancedCharacter/" + row.prefabName, () => Unit(row));
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true, params Type[] components)
	{
		// The GameObject constructor adds the listed components at once.
		GameObject go = new GameObject(name, components);
		// SetParent with worldPositionStays false keeps the local position at zero, so a child
		// sits at its parent's position.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		// Activation comes last. An object built inactive is not found by FindObjectsOfType, and
		// so not by the commands, until something activates it.
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static Text Txt(string name, GameObject parent, string text = "")
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	static Button Btn(string name, GameObject parent, UnityAction onClick, string label = null, bool active = true)
	{
		Button b = Add<Button>(name, parent, active);
		// The listener is added here, so a click command on the button calls the given method.
		b.onClick.AddListener(onClick);
		// The label is a Text on the button's own object, which Show prints beside [button].
		if (label != null) b.gameObject.AddComponent<Text>().text = label;
		return b;
	}

	static void SceneChanger()
	{
		// Every scene builder calls this first; csBattleManager finds the panel by this name to
		// send it Load_Scene.
		GameObject panel = Obj("Panel_SceneChange", null, true, typeof(Image));
		// The Image is kept but disabled, so the panel starts with nothing drawn.
		panel.GetComponent<Image>().enabled = false;
		panel.AddComponent<csSceneChanger>();
	}

	static void SplashScene()
	{
		SceneChanger();
		csSplashFader fader = Add<csSplashFader>("SplashFader");
		fader.m_panel = Add<Image>("m_panel");
		fader.m_panel.color = Color.black;
		fader.페이드인속도 = 3f;
		fader.페이드아웃속도 = 3f;
		fader.로고보여주는시간 = 1f;
	}

	static void TitleScene()
	{
		SceneChanger();
		GameObject iap = Obj("IAP_Manager");
		// The IAPManager tag lets the store object be found by tag.
		iap.tag = "IAPManager";
		iap.AddComponent<IAPMgr_Title>();

		csTitleScene title = Add<csTitleScene>("TitleScene");
		title.m_titleText = Obj("m_titleText");
		// The title buttons hang under m_titleText, so they are found only while it is active.
		Btn("OnStartButton", title.m_titleText, title.OnStartButton, "START");
		Btn("OnShopYes", title.m_titleText, title.OnShopYes, "SHOP");
		Btn("OnTestBtnDown", title.m_titleText, title.OnTestBtnDown, "TEST");
		Add<csSelfZoom>("SelfZoom", title.m_titleText);
		Add<csTestRoot>("TestRoot", title.m_titleText);
		title.m_quitPanel = Obj("m_quitPanel", null, false);
		Btn("OnQuitYes", title.m_quitPanel, title.OnQuitYes, "QUIT");
		title.m_talreniaADPanel = Obj("m_talreniaADPanel");
		// The button passes a fixed string to OnGotoTalreniaAD.
		Btn("OnGotoTalreniaAD", title.m_talreniaADPanel, () => title.OnGotoTalreniaAD("com.example.ads"), "GO");
		title.m_sndMgr = Obj("m_sndMgr", null, true, typeof(AudioSource), typeof(SndManager));

		// The stage select panel starts inactive, together with its children, until code turns it
		// on.
		title.m_panel = Obj("m_panel", null, false);
		csStageSelectPanel stage = title.m_panel.AddComponent<csStageSelectPanel>();
		stage.m_grid = Obj("m_grid", title.m_panel, true, typeof(RectTransform));
		stage.m_wait = Obj("m_wait", title.m_panel, false, typeof(csRotater));
		stage.m_tutoPanel = Obj("m_tutoPanel", title.m_panel, false);
		Btn("OnBackBtn", title.m_panel, title.OnBackBtn, "BACK");

		title.m_titleTuto = Add<csTitle_TutoManager>("m_titleTuto");
		// The title tutorial shares the stage panel's m_tutoPanel object rather than having one of
		// its own.
		title.m_titleTuto.m_panel = stage.m_tutoPanel;
		title.m_titleTuto.m_image = Obj("m_image", stage.m_tutoPanel, false);
		// m_tutoBtn sits at the scene root, so it stays findable while the panels are hidden.
		title.m_titleTuto.m_tutoBtn = Btn("m_tutoBtn", null, title.m_titleTuto.ClearTutoSave, "TUTORIAL").gameObject;

		csPromotionManager promotion = Add<csPromotionManager>("PromotionManager");
		Btn("OnPromotionBtn", title.m_titleText, promotion.OnPromotionBtn, "COUPON");
		// The prefix keeps this name apart from the stage panel's m_panel, since Find matches by
		// name only; tutorial.m_panel below works the same way.
		promotion.m_panel = Obj("promotion.m_panel", null, false);
		// The coupon field is an InputField, so the type command can fill it before ENTER is
		// clicked.
		promotion.m_input = Add<InputField>("m_input", promotion.m_panel);
		Btn("OnEnterBtn", promotion.m_panel, promotion.OnEnterBtn, "ENTER");
		promotion.m_resultPanel = Obj("m_resultPanel", null, false);
		promotion.m_result = Txt("m_result", promotion.m_resultPanel);
		promotion.성공시코멘트 = "Coupon accepted!<nn>Your gold has been added.";
		promotion.중복시코멘트 = "This coupon has already been used.";
		promotion.실패시코멘트 = "Wrong coupon code.<nn>Please check it and try again.";

		csTutorial tutorial = Add<csTutorial>("Tutorial");
		tutorial.m_panel = Obj("tutorial.m_panel", tutorial.gameObject, false);
		tutorial.m_images = Obj("m_images", tutorial.m_panel, false);
	}

	static void PrepareStartScene()
	{
		SceneChanger();
		// PlayManager.OnTotalGoldChange looks up this Text by the name Text_Gold to show the gold.
		Txt("Text_Gold", null, "0");
		GameObject manager = Obj("PrepareStart");
		// csButtonSelectCharacter finds the manager through this tag.
		manager.tag = "PrepareStartManager";
		csPrepareStart prepare = manager.AddComponent<csPrepareStart>();
		prepare.m_stageName = Txt("m_stageName", null);
		prepare.m_manPosMgr = Obj("m_manPosMgr").transform;
		// Man slots get false for m_bWomanSlot and woman slots get true.
		prepare.m_manPos = Slots("ManPos", prepare.m_manPosMgr, false);
		prepare.m_womanPosMgr = Obj("m_womanPosMgr").transform;
		prepare.m_womanPos = Slots("WomanPos", prepare.m_womanPosMgr, true);
		// The viewport is built with a RectTransform so that the cast holds; the grid for the unit
		// buttons is its child.
		prepare.m_viewport = (RectTransform)Obj("m_viewport", null, true, typeof(RectTransform)).transform;
		prepare.m_grid = Obj("m_grid", prepare.m_viewport.gameObject, true, typeof(RectTransform)).transform;
		prepare.m_startBtn = Btn("m_startBtn", null, prepare.OnStartButton, "START");
		prepare.m_purchasePanel = Obj("m_purchasePanel", null, false);
		Btn("OnPurchaseYes", prepare.m_purchasePanel, prepare.OnPurchaseYes, "GO TO SHOP");
		prepare.m_readyPanel = Obj("m_readyPanel", null, true, typeof(Image));
		// The ready panel starts active and black.
		prepare.m_readyPanel.GetComponent<Image>().color = Color.black;
		prepare.m_noIapInfo = Obj("m_noIapInfo", null, false);
		Txt("NoIapText", prepare.m_noIapInfo, "Store unavailable");
		Btn("OnBackButton", null, prepare.OnBackButton, "BACK");
		Btn("OnClearTuto", null, prepare.OnClearTuto, "RESET TUTORIAL");

		// Tutorial stages go on by clicks: panel 3 starts On4, hint 4 starts On8.
		csReady_TutorialManager tuto = Add<csReady_TutorialManager>("m_tutoManager");
		prepare.m_tutoManager = tuto;
		GameObject t = tuto.gameObject;
		tuto.m_tuto2_panel = Obj("m_tuto2_panel", t, false);
		tuto.m_tuto2 = Obj("m_tuto2", tuto.m_tuto2_panel, false);
		// This panel is itself a Button and starts inactive; a click on it calls On4.
		tuto.m_tuto3_panel = Btn("m_tuto3_panel", t, tuto.On4, null, false).gameObject;
		tuto.m_tuto3 = Obj("m_tuto3", tuto.m_tuto3_panel, false);
		tuto.m_tuto4_panel = Obj("m_tuto4_panel", t, false);
		// m_tuto4 hangs under the tutorial root, not under m_tuto4_panel, and a click on it calls
		// On8.
		tuto.m_tuto4 = Btn("m_tuto4", t, tuto.On8, null, false).gameObject;
		tuto.m_tuto4_THIS = Obj("m_tuto4_THIS", tuto.m_tuto4, false);
		tuto.m_tuto6_panel = Obj("m_tuto6_panel", t, false);
		tuto.m_tuto6 = Obj("m_tuto6", t, false);
		tuto.m_tuto7_panel = Obj("m_tuto7_panel", t, false);
		tuto.m_tuto7 = Obj("m_tuto7", t, false);
		tuto.m_tuto8_panel = Obj("m_tuto8_panel", t, false);
		tuto.m_tuto8 = Obj("m_tuto8", tuto.m_tuto8_panel, false);
		tuto.m_tuto9_panel = Obj("m_tuto9_panel", t, false);
		tuto.m_tuto9 = Obj("m_tuto9", tuto.m_tuto9_panel, false);
	}

	static csPositionSlot[] Slots(string name, Transform parent, bool woman)
	{
		csPositionSlot[] slots = new csPositionSlot[3];
		for (int i = 0; i < slots.Length; i++)
		{
			GameObject slot = Obj(name + (i + 1), parent.gameObject, true, typeof(SphereCollider));
			// Slots stand 2 apart along x: i = 0, 1, 2 give x = -2, 0, 2, named Name1 to Name3.
			slot.transform.localPosition = new Vector3((i - 1) * 2f, 0f, 0f);
			// Each slot gets a child named Capsule.
			Obj("Capsule", slot);
			slots[i] = slot.AddComponent<csPositionSlot>();
			slots[i].m_bWomanSlot = woman;
		}
		return slots;
	}

	static void PurchaseScene()
	{
		SceneChanger();
		GameObject circle = Obj("m_circle");
		// The showcase circle sits at z 12.61, and the camera keeps a reference to its transform.
		circle.transform.position = new Vector3(0f, 0f, 12.61f);
		csPurchaseScene showcase = circle.AddComponent<csPurchaseScene>();
		Btn("OnBackBtn", null, showcase.OnBackBtn, "BACK");

		// IAPMgr_Title.ProcessPurchase finds the window by this name to send it UpdateBuyButton.
		GameObject window = Obj("PurchaseInfomationWindow");
		csPurchaseInfoWindow info = window.AddComponent<csPurchaseInfoWindow>();
		// The tabs pass 1 to 3 to OnBtn.
		info.m_tab1 = Btn("m_tab1", window, () => info.OnBtn(1), "Pack 1");
		info.m_tab2 = Btn("m_tab2", window, () => info.OnBtn(2), "Pack 2");
		info.m_tab3 = Btn("m_tab3", window, () => info.OnBtn(3), "Pack 3");
		// OnPurchaseBtn gets 0 for the buy button, and 4 and 5 for gold x2 and no ads, which are
		// IAPMgr_Title's product numbers for those two.
		info.m_btnBuy = Btn("m_btnBuy", window, () => info.OnPurchaseBtn(0), "BUY  0.99$");
		info.m_x2 = Btn("m_x2", window, () => info.OnPurchaseBtn(4), "Gold x2  0.99$");
		info.m_noAd = Btn("m_noAd", window, () => info.OnPurchaseBtn(5), "No Ads  0.99$");
		info.m_txtInfo = Txt("m_txtInfo", window);
		info.m_errorPanel = Obj("m_errorPanel", window, false);
		Txt("ErrorText", info.m_errorPanel, "Store unavailable");
		// m_purchase holds the circle object, which carries csPurchaseScene.
		info.m_purchase = circle;

		csPurchaseCamera camera = Add<csPurchaseCamera>("MainCamera");
		// The camera object gets a SphereCollider of its own.
		camera.gameObject.AddComponent<SphereCollider>();
		camera.m_circle = circle.transform;
		camera.m_window = info;
	}

	static void ADTestScene()
	{
		SceneChanger();
		Add<AdMobManager>("AdMobManager").android_reward_id = "test-reward-unit";
	}

	static void C2TDemoScene()
	{
		SceneChanger();
		C2TDemo demo = Add<C2TDemo>("C2TDemo");
		// The demo takes the stage info CSV as its sample input.
		demo.csv = Resources.Load<TextAsset>("Tables/StageInfo");
		demo.input = Add<InputField>("input");
		demo.output = Txt("output", null);
		Btn("Generate", null, demo.Generate, "GENERATE");
	}

	static void BattleScene()
	{
		SceneChanger();
		GameObject light = Obj("MainLight", null, true, typeof(Light));
		light.tag = "MainLight";
		foreach (string side in new[] { "Player", "Enemy" })
		{
			GameObject center = Obj(side + "CommandCenter");
			center.tag = side + "CommandCenter";
			// The player center is at z = -14 and the enemy center at z = 14, behind the units
			// that csBattleManager places at z = -11 and z = 11.
			center.transform.position = new Vector3(0f, 0f, side == "Player" ? -14f : 14f);
		}
		// The ground: a sphere so large that its top is the plane y = 0 across the field.
		GameObject ground = Obj("Ground", null, true, typeof(SphereCollider));
		// The ground carries the MapObject tag.
		ground.tag = "MapObject";
		ground.transform.position = new Vector3(0f, -100000f, 0f);
		ground.GetComponent<SphereCollider>().radius = 100000f;

		EZ_PoolManager pool = Add<EZ_PoolManager>("EZ_PoolManager");
		foreach (string placeholder in new[] { "EnemyDamageNumber", "PlayerDamageNumber", "HitEffect" })
			pool.prefabPoolOptions.Add(new PrefabPoolOption { prefabTransform = Obj(placeholder, pool.gameObject, false).transform });

		csUnitPoolManager units = Add<csUnitPoolManager>("csUnitPoolManager");
		// poolSize is set in the builder, before any Start runs.
		units.poolSize = 2;
		// The battle manager gets the unit pool that it registers units into and pops them from.
		Add<csBattleManager>("BattleManager").m_pool = units;
	}

	static GameObject ButtonCharacter()
	{
		GameObject root = Obj("Button_Character", null, true, typeof(RectTransform));
		csButtonSelectCharacter button = root.AddComponent<csButtonSelectCharacter>();
		// The root's own Button calls OnSelectBtn, while m_upgradeBtn below calls OnUpgradeBtn.
		root.AddComponent<Button>().onClick.AddListener(button.OnSelectBtn);
		button.m_name = Txt("m_name", root);
		button.m_level = Txt("m_level", root);
		button.m_upgradeGold = Txt("m_upgradeGold", root);
		// m_lock and m_selected start inactive; csButtonSelectCharacter turns them on for locked
		// or selected units.
		button.m_lock = Obj("m_lock", root, false);
		Txt("LockText", button.m_lock, "LOCKED");
		button.m_selected = Obj("m_selected", root, false);
		Txt("SelectedText", button.m_selected, "SELECTED");
		button.m_upgradeBtn = Btn("m_upgradeBtn", root, button.OnUpgradeBtn, "UPGRADE");
		return root;
	}

	static GameObject SelectStageButton()
	{
		// The stage button root gets RectTransform and Button at construction, then a Number text
		// child.
		GameObject root = Obj("SelectStageButton", null, true, typeof(RectTransform), typeof(Button));
		Txt("Number", root);
		csSelectStageButton button = root.AddComponent<csSelectStageButton>();
		button.m_bossImage = Obj("m_bossImage", root, false);
		Txt("BossText", button.m_bossImage, "BOSS");
		button.m_lastSelected = Obj("m_lastSelected", root, false);
		Txt("LastText", button.m_lastSelected, "LAST");
		// The slider's back and fill Images are its children.
		button.m_slider = Add<Slider>("m_slider", root);
		button.m_sl_back = Add<Image>("m_sl_back", button.m_slider.gameObject);
		button.m_sl_fill = Add<Image>("m_sl_fill", button.m_slider.gameObject);
		return root;
	}

	static T Shot<T>(string name) where T : csShotBase
	{
		GameObject shot = Obj(name, null, true, typeof(Rigidbody), typeof(SphereCollider));
		// The shot is a trigger sphere of radius 0.1 with a Rigidbody, and the script T is added
		// only after both exist.
		shot.GetComponent<SphereCollider>().isTrigger = true;
		shot.GetComponent<SphereCollider>().radius = 0.1f;
		return shot.AddComponent<T>();
	}

	static GameObject PenetrationShot()
	{
		csShotBase shot = Shot<csShotBase>("PenetrationShot");
		// Setting 관통샷 to true is the only difference from the plain Arrow shot.
		shot.관통샷 = true;
		return shot.gameObject;
	}

	static GameObject BombArrow()
	{
		csShot_BombArrow bomb = Shot<csShot_BombArrow>("BombArrow");
		// Heavy enough that the launch force of csCharacterAI lands it about its unit's range away.
		bomb.GetComponent<Rigidbody>().mass = 6.5f;
		bomb.몸체 = Obj("몸체", bomb.gameObject);
		// m_bomber starts inactive under the arrow.
		bomb.m_bomber = Obj("m_bomber", bomb.gameObject, false);
		bomb.폭발범위 = 3f;
		return bomb.gameObject;
	}

	/// <summary>Every unit of the unit table: body trigger, LOD children, shot dummy, ragdoll and renderer.</summary>
	static GameObject Unit(tbUnitTable.Row row)
	{
		// "woman_" is removed before "man_", because the other order would turn "woman_bow" into
		// "wobow". Either order gives "bow" for "man_bow".
		string model = row.prefabName.Replace("woman_", string.Empty).Replace("man_", string.Empty);
		// The root carries stats, animator, navigation, body and trigger all on one object.
		GameObject root = Obj(row.prefabName, null, true, typeof(csCharacterStat), typeof(Animator), typeof(NavMeshAgent), typeof(NavMeshObstacle), typeof(Rigidbody), typeof(SphereCollider));
		csCharacterAI ai = root.AddComponent<csCharacterAI>();
		// The attack events depend on the unit table's type column.
		root.GetComponent<Animator>().attackEvents = AttackEvents(row.type);
		// The obstacle is off and the body is kinematic, so physics does not drive the root.
		root.GetComponent<NavMeshObstacle>().enabled = false;
		root.GetComponent<Rigidbody>().isKinematic = true;
		root.GetComponent<SphereCollider>().isTrigger = true;
		root.GetComponent<SphereCollider>().radius = 1f;
		// The LOD3 child is active and the full model child is inactive.
		Obj(model + "LOD3", root);
		Obj(model, root, false);
		// Dummy_Shoot sits 1 up and 0.5 forward of the root.
		Obj("Dummy_Shoot", root).transform.localPosition = new Vector3(0f, 1f, 0.5f);
		GameObject core = Obj("Pelvis", Obj("ROOT", root), true, typeof(CharacterJoint));
		core.transform.localPosition = new Vector3(0f, 1f, 0f);
		// The pelvis collider has radius 0.3, wider than the 0.1 of each bone.
		ai.m_corePart = Ragdoll(core, 0.3f);
		// m_cols holds the pelvis at 0 and bone i at i + 1, so it needs one entry more than
		// m_rigids.
		ai.m_cols[0] = core.GetComponent<Collider>();
		for (int i = 0; i < ai.m_rigids.Length; i++)
		{
			GameObject bone = Obj("Bone" + i, core);
			// Bones spread along y from the pelvis, 0.15 apart: bone 0 at -0.75 and bone 5 at 0.
			bone.transform.localPosition = new Vector3(0f, (i - 5) * 0.15f, 0f);
			ai.m_rigids[i] = Ragdoll(bone, 0.1f);
			ai.m_cols[i + 1] = bone.GetComponent<Collider>();
		}
		// A single SkinnedMeshRenderer child makes up the renderer array.
		ai.m_renderer = new[] { Obj("Mesh", root, true, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>() };
		return root;
	}

	static Rigidbody Ragdoll(GameObject part, float radius)
	{
		Rigidbody body = part.AddComponent<Rigidbody>();
		// Each ragdoll part starts kinematic with its collider disabled, so it neither moves by
		// physics nor collides until changed.
		body.isKinematic = true;
		SphereCollider collider = part.AddComponent<SphereCollider>();
		collider.radius = radius;
		collider.enabled = false;
		return body;
	}

	static AnimationEvent[] AttackEvents(string type)
	{
		// The cases match type strings of the unit table; any other type gets the single
		// OnAttackDamage event at 0.4.
		switch (type)
		{
			// Two-hit types get two events, at 0.25 and 0.5, with different int parameters.
			case "검방": return new[] { Event("OnWomanSSAttack", 0, 0.25f), Event("OnWomanSSAttack", 1, 0.5f) };
			case "이도류": return new[] { Event("OnDualBladeAttack", 1, 0.25f), Event("OnDualBladeAttack", 2, 0.5f) };
			case "활": return new[] { Event("OnMakeArrow", 0, 0.4f) };
			default: return new[] { Event("OnAttackDamage", 0, 0.4f) };
		}
	}

	static AnimationEvent Event(string function, int parameter, float time)
	{
		// intParameter is the int the animator passes to the named method.
		return new AnimationEvent { functionName = function, intParameter = parameter, time = time };
	}
}
