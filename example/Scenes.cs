// The start's scenes: the menu (scene 0) and the Factory map's stage (scene 1), built from the
// project's classes with every object their scripts look up, as the engine would load them.
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Program sets this from its second argument before Register. Common copies it to the
	/// ItemMallManager of each scene it builds, so a later change reaches only scenes built after
	/// it.
	/// </summary>
	public static ItemMallManager.AndroidPayMethod payMethod = ItemMallManager.AndroidPayMethod.GOOGLE_MARKET;

	/// <summary>
	/// Registers the builder methods, not built objects: Menu under index 0, which Program loads
	/// first, and Stage under index 1.
	/// </summary>
	public static void Register() {
		Host.RegisterScene(0, Menu);
		Host.RegisterScene(1, Stage);
	}

	/// <summary>
	/// A blank texture known only by its name, which is what look prints and what send passes for a
	/// texture argument.
	/// </summary>
	public static Texture2D Tex(string name, int width = 80, int height = 40) {
		return new Texture2D(width, height) { name = name };
	}

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		// The parent is set before the position, so x and y are world coordinates. A child made
		// with the defaults sits at the world origin, not at its parent's place.
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	// A GUI element with its own screen rect: viewport position (x, y), 80 x 40 pixels.
	public static GameObject Gui(string name, float x, float y, Transform parent = null, bool enabled = true) {
		GameObject go = Obj(name, parent, x, y);
		GUITexture gui = go.AddComponent<GUITexture>();
		// The texture is named after its object, so look lists a plain element as NAME: NAME until
		// a script swaps the texture.
		gui.texture = Tex(name);
		// With the inset's corner at (0, 0), the element's lower left corner is the viewport point
		// (x, y), and Program.Center touches 40, 20 pixels further in.
		gui.pixelInset = new Rect(0, 0, 80, 40);
		// Look skips a disabled element until something enables it.
		gui.enabled = enabled;
		return go;
	}

	// A button: its normal and pressed textures, and a sound.
	public static T Button<T>(string name, float x, float y, Transform parent = null) where T : Component {
		GameObject go = Gui(name, x, y, parent);
		// PlaySound only plays when the AudioSource has a clip, so each button built here gets one
		// named NAME_sound.
		go.AddComponent<AudioSource>().clip = new AudioClip { name = name + "_sound" };
		T button = go.AddComponent<T>();
		// Slot 0 is the very texture Gui assigned, so the normal look is named after the button
		// and the pressed one is NAME_pressed.
		Texture[] textures = { go.guiTexture.texture, Tex(name + "_pressed") };
		if (button is CustomButtonTextures) (button as CustomButtonTextures).textures = textures;
		if (button is MyGUIButton) (button as MyGUIButton).textures = textures;
		return button;
	}

	public static GUITextureButton EventButton(string name, string eventSourceName, float x, float y, Transform parent = null) {
		GUITextureButton button = Button<GUITextureButton>(name, x, y, parent);
		button.eventSourceName = eventSourceName;
		return button;
	}

	// Digits as child textures, for DisplayNumbers and TextureNum.
	public static T Number<T>(string name, int digits, float x, float y, Transform parent = null, bool enabled = true) where T : DisplayNumbers {
		GameObject go = Obj(name, parent, x, y);
		T number = go.AddComponent<T>();
		number.numbers = new Texture[10];
		for (int i = 0; i < 10; i++) number.numbers[i] = Tex(i.ToString(), 20, 30);
		for (int i = 0; i < digits; i++) {
			// Digit i sits 0.02 of the screen width right of digit i - 1 and takes the enabled
			// flag, so a hidden number has all its digits hidden.
			GameObject digit = Gui(name + " digit" + i, x + i * 0.02f, y, go.transform, enabled);
			digit.guiTexture.pixelInset = new Rect(0, 0, 20, 30);
			// A digit has no texture until UpdateNumber fills the digits from the right. For
			// example, 150 on Score's seven digits leaves digits 0 to 3 empty and gives digits 4
			// to 6 the textures 1, 5 and 0, so look prints Score: 150.
			digit.guiTexture.texture = null;
		}
		return number;
	}

	static AudioClip[] Sounds(string name) {
		return new AudioClip[] { new AudioClip { name = name + "_yes" }, new AudioClip { name = name + "_no" } };
	}

	/// <summary>
	/// The arguments are, in order, armor, speed, power, slots and price, and both cooldown values
	/// are fixed. So Level(0, 2, 0, 3, 300) is a level with speed 2 and three slots for 300.
	/// </summary>
	static RobotSelection.LevelUpAttr Level(int armor, float speed, int power, int slot, int price) {
		return new RobotSelection.LevelUpAttr { armor = armor, speed = speed, power = power, slot = slot, weaponCdInc = 0.1f, weaponCdUsage = 0.2f, price = price };
	}

	/// <summary>
	/// Only power and bullet count vary; freq, both cooldowns and angle are the same for every
	/// part.
	/// </summary>
	static RobotSelection.GunAttrProperty GunAttr(int power, int bulletNum) {
		return new RobotSelection.GunAttrProperty { power = power, freq = 0.2f, coolDownInc = 0.1f, coolDownUsage = 0.2f, angle = 30, bulletNum = bulletNum };
	}

	/// <summary>
	/// Hands the object to Host.MakePrefab and returns the same object, so a builder can nest the
	/// call in an assignment.
	/// </summary>
	static GameObject Prefab(GameObject root) {
		Host.MakePrefab(root);
		return root;
	}

	static GameObject GunPrefab(string name, string fire, int bulletNum) {
		GameObject gun = Obj(name);
		Gun script = gun.AddComponent<Gun>();
		// Every gun made here is a front-facing machine gun. Its bulletNum is repeated in the
		// part's GunAttr, so Gun02 has 2 in both places.
		script.gunProperty.gunType = Gun.GunType.MachineGun;
		script.gunProperty.gunDir = Gun.GunDir.Front;
		script.gunProperty.bulletNum = bulletNum;
		script.gunProperty.angle = 30;
		Obj(fire, gun.transform).AddComponent<Renderer>();
		return Prefab(gun);
	}

	// The robot body with its Bip001 bones.
	public static GameObject BodyPrefab() {
		GameObject body = Obj("RobotBody");
		body.tag = "Player";
		body.AddComponent<Player>();
		body.AddComponent<CameraRelativeControl>();
		body.AddComponent<CharacterController>();
		body.AddComponent<Animation>();
		// Bip001, Pelvis and Spine nest in that order, all at the world origin.
		Transform spine = Obj("Bip001 Spine", Obj("Bip001 Pelvis", Obj("Bip001", body.transform).transform).transform).transform;
		// The left foot hangs from the pelvis, not from the spine, and carries HitGround.
		Obj("Bip001 L Foot", spine.parent).AddComponent<HitGround>();
		Obj("Bip001 Z Booster", spine, 0, 1);
		Obj("ShouldergunL", spine, -0.5f, 1.5f);
		Obj("ShouldergunR", spine, 0.5f, 1.5f);
		Transform neck = Obj("Bip001 Neck", spine).transform;
		// This is the right arm chain under the neck. Only the hand is moved, to (1, 1), so the
		// clavicle, upper arm and forearm stay at the origin.
		Transform hand = Obj("Bip001 R Hand", Obj("Bip001 R Forearm", Obj("Bip001 R UpperArm", Obj("Bip001 R Clavicle", neck).transform).transform).transform, 1, 1).transform;
		Obj("GunTip01", hand, 1.5f, 1);
		Obj("Bip001 L Forearm", Obj("Bip001 L UpperArm", Obj("Bip001 L Clavicle", neck).transform).transform, -1, 1);
		return Prefab(body);
	}

	// The parts: in each kind the first is unlocked, the second locked; the third gun is unlocked, the
	// third booster (3 slots) locked.
	public static GameObject RobotSelectionPrefab() {
		GameObject go = Obj("RobotSelection");
		go.tag = "RobotSelection";
		RobotSelection rs = go.AddComponent<RobotSelection>();
		// One body is built per call and both body entries share it, just as the booster entries
		// share one booster.
		GameObject body = BodyPrefab();
		GameObject booster = Obj("Booster01");
		booster.AddComponent<Booster>();
		Prefab(booster);
		// The first body's level 2 costs 500 and raises armor from 10 to 20, speed from 1 to 1.5
		// and power from 5 to 8. The second body keeps enabledLevel at its default.
		rs.attrBodyArray = new RobotSelection.AttrBody[] {
			new RobotSelection.AttrBody { body = body, enabledLevel = 1, levelUpAttrs = new[] { Level(10, 1, 5, 0, 0), Level(20, 1.5f, 8, 0, 500) } },
			new RobotSelection.AttrBody { body = body, levelUpAttrs = new[] { Level(15, 1.2f, 6, 0, 100) } } };
		// The first booster goes from one slot to three at level 2 for 300. The third booster has
		// three slots at its only level for 100, cheaper than the second's two slots for 200.
		rs.attrBoosterArray = new RobotSelection.AttrBooster[] {
			new RobotSelection.AttrBooster { booster = booster, enabledLevel = 1, levelUpAttrs = new[] { Level(0, 1, 0, 1, 0), Level(0, 2, 0, 3, 300) } },
			new RobotSelection.AttrBooster { booster = booster, levelUpAttrs = new[] { Level(0, 1.5f, 0, 2, 200) } },
			new RobotSelection.AttrBooster { booster = booster, levelUpAttrs = new[] { Level(0, 1.5f, 0, 3, 100) } } };
		rs.attrMainWeaponArray = new RobotSelection.AttrMainWeapon[3];
		// For i = 0, 1 and 2 this builds Gun0(i+1) with i + 1 bullets and Sword0(i+1) with range 2
		// + i and power 8 + i. Each gets enabledLevel 1 except i = 1, and one level costing 150.
		for (int i = 0; i < 3; i++) {
			GameObject sword = Obj("Sword0" + (i + 1));
			sword.AddComponent<Sword>();
			rs.attrMainWeaponArray[i] = new RobotSelection.AttrMainWeapon {
				gun = GunPrefab("Gun0" + (i + 1), "Fire", i + 1), gunProperty = GunAttr(5, i + 1), changeGunBtnTexture = Tex("change_gun_" + i),
				swordProperty = new RobotSelection.SwordProperty { sword = Prefab(sword), attackRange = 2 + i, power = 8 + i },
				enabledLevel = i == 1 ? 0 : 1, levelUpAttrs = new[] { Level(0, 0, 5 + i, 0, 150) } };
		}
		// The right shoulder guns below match these left ones, except that the second right gun
		// has three bullets instead of two.
		rs.attrSubWeaponAArray = new RobotSelection.AttrSubWeaponA[] {
			new RobotSelection.AttrSubWeaponA { subWeapon = GunPrefab("ShoulderGunL01", "GunFire", 1), gunProperty = GunAttr(3, 1), enabledLevel = 1, levelUpAttrs = new[] { Level(0, 0, 3, 0, 0) } },
			new RobotSelection.AttrSubWeaponA { subWeapon = GunPrefab("ShoulderGunL02", "GunFire", 2), gunProperty = GunAttr(4, 2), levelUpAttrs = new[] { Level(0, 0, 4, 0, 120) } } };
		rs.attrSubWeaponBArray = new RobotSelection.AttrSubWeaponB[] {
			new RobotSelection.AttrSubWeaponB { subWeapon = GunPrefab("ShoulderGunR01", "GunFire", 1), gunProperty = GunAttr(3, 1), enabledLevel = 1, levelUpAttrs = new[] { Level(0, 0, 3, 0, 0) } },
			new RobotSelection.AttrSubWeaponB { subWeapon = GunPrefab("ShoulderGunR02", "GunFire", 3), gunProperty = GunAttr(4, 3), levelUpAttrs = new[] { Level(0, 0, 4, 0, 120) } } };
		rs.attrCoreArray = new RobotSelection.AttrCore[] {
			new RobotSelection.AttrCore { enabledLevel = 1, levelUpAttrs = new[] { Level(5, 0.5f, 2, 0, 0) } },
			new RobotSelection.AttrCore { levelUpAttrs = new[] { Level(8, 0.8f, 3, 0, 250) } } };
		// Every id starts at 0, the first entry of each kind, and every such entry has
		// enabledLevel 1.
		rs.bodyId = rs.boosterId = rs.mainWeaponId = rs.subWeaponAId = rs.subWeaponBId = rs.coreId = 0;
		return Prefab(go);
	}

	public static GameObject IronSlaysMainPrefab() {
		GameObject go = Obj("IronSlaysMain");
		// The tag lets scripts find the record; its Awake loads money and energy from PlayerPrefs.
		go.tag = "IronSlaysMain";
		go.AddComponent<IronSlaysMain>();
		return Prefab(go);
	}

	static void Common() {
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// Each scene gets its own ItemMallManager carrying the pay method chosen at start.
		Obj("ItemMallManager").AddComponent<ItemMallManager>().androidPayMethod = payMethod;
	}

	public static void Menu() {
		Common();
		StartFactory factory = Obj("StartFactory").AddComponent<StartFactory>();
		// The factory holds this menu's own parts and record objects; Stage builds a second pair.
		factory.robotSelection = RobotSelectionPrefab();
		factory.ironSlaysMain = IronSlaysMainPrefab();
		Gui("Background", 0, 0).AddComponent<MyGUITexture>().guiTexture.texture = Tex("background", 1024, 768);
		Gui("Logo", 0.4f, 0.7f).AddComponent<logoChineseName>();
		Button<StartButton>("StartButton", 0.45f, 0.35f);
		// The achievement and exit buttons are bare textures with no script or sound.
		Gui("AchievementButton", 0.45f, 0.25f);
		Gui("ExitButton", 0.45f, 0.15f);
		Button<LeaderboardButton>("LeaderboardButton", 0.6f, 0.25f);
		GameObject quit = Gui("QuitGamePane", 0.3f, 0.55f);
		quit.AddComponent<QuitGamePane>();
		EventButton("QuitYesButton", "Yes", 0.35f, 0.45f, quit.transform);
		EventButton("QuitNoButton", "No", 0.55f, 0.45f, quit.transform);

		// The six choose buttons start left of the screen at x -0.2. On a 1024 wide screen their
		// rect ends at -204.8 + 80 = -124.8, so look skips them.
		Button<NewChooseBodyButton>("NewChooseBodyButton", -0.2f, 0.75f);
		Button<NewChooseMainButton>("NewChooseMainButton", -0.2f, 0.68f);
		Button<NewChooseBoosterButton>("NewChooseBoosterButton", -0.2f, 0.61f);
		Button<NewChooseSubAButton>("NewChooseSubAButton", -0.2f, 0.54f);
		Button<NewChooseSubBButton>("NewChooseSubBButton", -0.2f, 0.47f);
		Button<NewChooseCoreButton>("NewChooseCoreButton", -0.2f, 0.40f);
		// The panel sits at x -0.2, but its children take their own world positions, so the icons
		// are on screen from the start.
		GameObject icons = Obj("EquipIconPanel", null, -0.2f, 0);
		icons.AddComponent<EquipIconGuiCTRL>();
		Gui("choose_title", 0.25f, 0.1f, icons.transform);
		string[] iconNames = { "choose_icon_body", "choose_icon_booster", "choose_icon_mainweapon", "choose_icon_subweapona", "choose_icon_subweaponb", "choose_icon_core" };
		for (int i = 0; i < iconNames.Length; i++) {
			// Icon i gets the state i steps after Body, so choose_icon_core, with i = 5, gets Body
			// + 5.
			Button<ChooseEquipButton>(iconNames[i], 0.25f + i * 0.09f, 0.02f, icons.transform).chooseRobotState = StartFactory.ChooseRobotState.Body + i;
		}
		GameObject mall = Obj("MallIconPanel");
		mall.AddComponent<MallIconGuiCTRL>();
		Button<NewChooseBuyButton>("choose_icon_buy_enegy_money", 0.7f, 0.02f, mall.transform).itemName = ItemMallManager.ItemName.MONEY_ENERGY;
		Button<NewChooseBuyButton>("choose_icon_buyenegy1", 0.79f, 0.02f, mall.transform).itemName = ItemMallManager.ItemName.ENERGY_15;
		Button<NewChooseBuyButton>("choose_icon_buymoney", 0.88f, 0.02f, mall.transform).itemName = ItemMallManager.ItemName.MONEY_150000;
		// At x 1.2 the show room starts right of the screen, and both titles below start above it
		// at y 1.1.
		Gui("ShowRoom", 1.2f, 0.3f).AddComponent<ShowRoomGuiCTRL>();
		Gui("ChooseRobotTitle", 0.3f, 1.1f).AddComponent<NewChooseRobotTitle>().isTitle = true;
		Gui("CategoryTitle", 0.5f, 1.1f).AddComponent<NewChooseRobotTitle>();
		factory.selectionSlots = new SelectionSlot[3];
		for (int i = 0; i < 3; i++) {
			factory.selectionSlots[i] = Button<SelectionSlot>("SelectionSlot" + i, 0.3f + i * 0.15f, 0.6f);
		}
		// The sub title works in pixels: a parent scaled to pixels, its own scale a pixel size.
		GameObject pixels = Obj("SubTitlePixels");
		// The scale is read once, when the menu is built. On a 1024 x 768 screen the 160 x 40
		// scale below becomes 160 / 1024 = 0.156 by 40 / 768 = 0.052 of the screen.
		pixels.transform.localScale = new Vector3(1f / Screen.width, 1f / Screen.height, 1);
		SelectionSlot subTitle = Button<SelectionSlot>("SelectionSubTitle", 0.45f, 0.75f, pixels.transform);
		subTitle.selectionType = SelectionSlot.SelectionType.SubTitle;
		subTitle.transform.localScale = new Vector3(160, 40, 1);
		// The three money displays are told apart by flag: cost, robot screen and map screen. Each
		// gets its label as a child, looked up again by name.
		Obj("CostMoney").AddComponent<Money>().isCost = true;
		Gui("cost_label", 0.75f, 0.6f, GameObject.Find("CostMoney").transform);
		Obj("RobotMoney").AddComponent<Money>().chooseRobotState = true;
		Gui("robot_money_label", 0.75f, 0.9f, GameObject.Find("RobotMoney").transform);
		Obj("MapMoney").AddComponent<Money>().chooseMapState = true;
		Gui("map_money_label", 0.75f, 0.85f, GameObject.Find("MapMoney").transform);
		Gui("MapSlot", 0.3f, 0.4f).AddComponent<MapSlot>();
		Gui("MapSlotLight", 0.3f, 0.48f).AddComponent<MapSlotLight>();
		GameObject line = Gui("MapLine", 0.5f, 0.5f);
		line.AddComponent<CustomGUITexture>();
		MapLine mapLine = line.AddComponent<MapLine>();
		mapLine.lineTextures = new Texture[] { Tex("line_none", 10, 10), Tex("line_factory", 120, 60), Tex("line_jungle", 160, 80) };
		mapLine.linePos = new Vector2(40, 20);
		Gui("RotateLabel", 0.45f, 0.12f).AddComponent<RotateLabel>();
		Gui("ScrollLabel", 0.45f, 0.2f).AddComponent<ScrollLabel>();

		GameObject equip = Gui("EquipPane", 0.3f, 0.3f);
		equip.AddComponent<EquipPane>();
		Gui("EquipRobotLabel", 0.35f, 0.42f, equip.transform);
		Gui("EquipOtherLabel", 0.45f, 0.42f, equip.transform);
		// These reuse the quit pane's button names, and find takes the first object with a name.
		// Use EquipPane/QuitYesButton or QuitGamePane/QuitYesButton to pick one.
		EventButton("QuitYesButton", "Yes", 0.35f, 0.33f, equip.transform);
		EventButton("QuitNoButton", "No", 0.55f, 0.33f, equip.transform);
		GameObject buy = Gui("ItemmallBuyPane", 0.3f, 0.25f);
		buy.AddComponent<AudioSource>();
		ItemmallBuyPane buyPane = buy.AddComponent<ItemmallBuyPane>();
		// Labels by index: 0 stage unlock, 1 energy, 2 money.
		buyPane.labelList = new Texture2D[] { Tex("label_unlock_stage"), Tex("label_buy_energy"), Tex("label_buy_money") };
		buyPane.audioClip = Sounds("buy");
		Gui("Label", 0.35f, 0.36f, buy.transform);
		EventButton("YesButton", "Yes", 0.35f, 0.28f, buy.transform);
		EventButton("NoButton", "No", 0.55f, 0.28f, buy.transform);
		Button<OkButton>("OkButton", 0.85f, 0.1f);
		GameObject usd = Gui("USDLabel", 0.9f, 0.3f);
		usd.AddComponent<USDLabel>().textureArray = new Texture[] { Tex("usd_0_99"), Tex("usd_1_99") };
	}

	public static void Stage() {
		Common();
		StartStage stage = Obj("StartStage").AddComponent<StartStage>();
		// The record keys saved stages by map, so getMapSavedStage reads stageFactory for this
		// stage.
		stage.mapType = RobotSelection.AchMapType.Factory;
		stage.slot1 = Obj("Slot1");
		stage.slot2 = Obj("Slot2");
		stage.displayScore = Number<DisplayNumbers>("Score", 7, 0.75f, 0.93f).gameObject;
		stage.robotSelection = RobotSelectionPrefab();
		stage.ironSlaysMain = IronSlaysMainPrefab();
		// The count is three, matching the three mobs built at the end.
		stage.maxMobCount = 3;
		GameObject battle = Obj("BattleStartScene");
		// The battle start pieces start hidden, so look skips them until a script enables them.
		Gui("BattleStartBg", 0, 0.4f, battle.transform, false).AddComponent<BattleStartPane>().bg = true;
		Gui("BattleStartTitle", 0.4f, 0.55f, battle.transform, false);
		// With only two digits, UpdateNumber with 123 would show 23, since it drops leading digits
		// that have no child.
		Number<DisplayNumbers>("StageNumber", 2, 0.5f, 0.45f, battle.transform, false);
		GameObject sticks = Obj("DualJoysticks");
		Gui("MoveStick", 0.05f, 0.05f, sticks.transform);
		// The fire pane is a root object, not a child of DualJoysticks, and carries its own normal
		// and pressed textures.
		FireStick fire = Button<FireStick>("FireStick", 0.85f, 0.05f, sticks.transform);
		fire.pane = Gui("FirePane", 0.85f, 0.15f);
		fire.pane.AddComponent<FirePane>().textures = new Texture[] { Tex("fire_pane"), Tex("fire_pane_pressed") };
		// An empty array replaces the pair that Button set, so this button has no pressed texture.
		EventButton("ButtonChangeGun", "changeGun", 0.75f, 0.05f).textures = new Texture[0];
		EventButton("ButtonUseShoulderGun", "useShoulderGun", 0.65f, 0.05f);
		GameObject scores = Obj("PlayerScores");
		scores.tag = "PlayerScores";
		scores.AddComponent<PlayerScores>();
		Gui("LoadingTitle", 0.4f, 0.5f, null, false).AddComponent<Loading>();
		Gui("LoadingBg", 0, 0.45f, null, false).AddComponent<Loading>();
		Number<TextureNum>("ComboHitCount", 3, 0.05f, 0.85f);
		Number<TextureNum>("KillMobCount", 3, 0.05f, 0.93f);
		Number<TextureNum>("TotalMobCount", 3, 0.15f, 0.93f);
		Number<TextureNum>("EnergyCount", 3, 0.3f, 0.93f);
		Gui("BossLabel", 0.4f, 0.8f, null, false).AddComponent<BossLabel>();
		Button<PauseButton>("PauseButton", 0.92f, 0.92f);
		Button<ResumeButton>("ResumeButton", 0.4f, 0.6f);
		Button<RestartButton>("PauseRestartButton", 0.4f, 0.5f);
		Button<QuitButton>("PauseQuitButton", 0.4f, 0.4f);
		Gui("PauseLabel", 0.4f, 0.7f).AddComponent<PauseLabel>();
		GameObject pause2 = Gui("Pause2Label", 0.4f, 0.7f);
		pause2.AddComponent<CustomGUITexture>();
		Pause2Label confirm = pause2.AddComponent<Pause2Label>();
		confirm.textures = new Texture[] { Tex("confirm_restart"), Tex("confirm_quit") };
		// Textures and rects pair by index: 0 is restart at 200 x 40 and 1 is quit at 160 x 40. If
		// CustomGUITexture.Resize scales one, a 384 high screen gives 100 x 20.
		confirm.rects = new Rect[] { new Rect(0, 0, 200, 40), new Rect(0, 0, 160, 40) };
		EventButton("ButtonYes", "Yes", 0.35f, 0.3f);
		EventButton("ButtonNo", "No", 0.55f, 0.3f);

		GameObject over = Obj("GameOverPane");
		over.AddComponent<AudioSource>();
		GameOverPane overPane = over.AddComponent<GameOverPane>();
		overPane.win = Tex("stage_win");
		overPane.lose = Tex("stage_lose");
		Gui("GameOverBg", 0, 0.4f, over.transform, false);
		Gui("GameOverLabel", 0.4f, 0.5f, over.transform, false);
		GameObject result = Obj("ResultPane");
		result.AddComponent<ResultPane>();
		Gui("StageClear", 0.4f, 0.8f, result.transform);
		Gui("StageFail", 0.5f, 0.8f, result.transform);
		Gui("tips", 0.4f, 0.15f, result.transform);
		Number<DisplayNumbers>("StageNum", 2, 0.6f, 0.8f, result.transform);
		// Names with spaces need double quotes in commands, as in send "final Money" UpdateNumber
		// 150.
		Number<DisplayNumbers>("original Money", 7, 0.4f, 0.7f, result.transform);
		Number<DisplayNumbers>("earn Money", 7, 0.4f, 0.63f, result.transform);
		Number<DisplayNumbers>("final Money", 7, 0.4f, 0.56f, result.transform);
		EventButton("RestartButton", "Restart", 0.2f, 0.25f, result.transform);
		EventButton("NextButton", "Next", 0.35f, 0.25f, result.transform);
		EventButton("QuitButton", "Quit", 0.5f, 0.25f, result.transform);
		EventButton("EnergyButton", "Energy", 0.65f, 0.25f, result.transform);
		GameObject ingame = Obj("ItemmallBuyPaneInGame");
		ingame.AddComponent<AudioSource>();
		ItemmallBuyPaneInGame ingamePane = ingame.AddComponent<ItemmallBuyPaneInGame>();
		ingamePane.labelList = new Texture2D[] { Tex("label_buy_energy_ingame") };
		ingamePane.audioClip = Sounds("ingame_buy");
		Gui("PopSmallBg", 0.3f, 0.35f, ingame.transform);
		Gui("Label", 0.35f, 0.42f, ingame.transform);
		EventButton("YesButton", "Yes", 0.35f, 0.36f, ingame.transform);
		EventButton("NoButton", "No", 0.55f, 0.36f, ingame.transform);
		Obj("RevivePane").AddComponent<RevivePane>();

		GameObject hp = Obj("HpBar");
		hp.AddComponent<HpBar>().textures = new Texture[] { Tex("hp_green"), Tex("hp_yellow"), Tex("hp_red") };
		// Cell i gets the thresholds 3i + 3, 3i + 2 and 3i + 1. So cell 0 takes 3, 2 and 1, cell 1
		// takes 6, 5 and 4, and cell 2 takes 9, 8 and 7.
		for (int i = 0; i < 3; i++) Gui("HpCell" + i, 0.05f + i * 0.09f, 0.78f, hp.transform).AddComponent<HpCell>().thresholds = new int[] { 3 * i + 3, 3 * i + 2, 3 * i + 1 };
		GameObject mobCount = Obj("MobCountLabel", null, 0.15f, 0.85f);
		// Only its script gives the label text; look lists the label once that text is not empty.
		mobCount.AddComponent<GUIText>();
		mobCount.AddComponent<ChangeLabel>();
		GameObject fps = Obj("FPSLabel", null, 0.9f, 0.85f);
		fps.AddComponent<InGameHeader>().FPSLabel = fps.AddComponent<GUIText>();
		GameObject scoreText = Obj("ScoreText", null, 0.6f, 0.93f);
		scoreText.AddComponent<GUIText>().pixelOffset = new Vector2(100, 20);
		scoreText.AddComponent<Score>().fonts = new Font[] { new Font { name = "font_tablet" }, new Font { name = "font_phone" } };
		GameObject board = Obj("AchievementBoard");
		DisplayBoard display = board.AddComponent<DisplayBoard>();
		display.TimeToDisplay = 3;
		display.icon = Gui("AchIcon", 0.3f, 0.88f, board.transform).guiTexture;
		display.desc = Gui("AchDesc", 0.4f, 0.88f, board.transform).guiTexture;
		GameObject boardAnim = Obj("BoardAnimation");
		boardAnim.AddComponent<Animation>();
		boardAnim.AddComponent<DisplayBoardTest>();
		Obj("MessageWindow").AddComponent<MessageWindow>();
		ShowIcon icon = Gui("MonsterIcon", 0.5f, 0.5f, null, false).AddComponent<ShowIcon>();
		// Distances and colours pair by index: 8 with red, 14 with yellow and 20 with green.
		icon.detectDist = new float[] { 8, 14, 20 };
		icon.detectColor = new Color[] { new Color(1, 0, 0), new Color(1, 1, 0), new Color(0, 1, 0) };
		for (int i = 0; i < 3; i++) {
			// This places mobs at x 3, 7 and 11, each with hp 10 and score 100.
			Mob01 mob = Obj("Mob" + (i + 1), null, 3 + i * 4, 0).AddComponent<Mob01>();
			mob.hp = 10;
			mob.score = 100;
		}
		GameObject dust = Obj("FootDust");
		dust.AddComponent<Renderer>();
		GameObject ground = Obj("TerrainGround");
		ground.tag = "TerrainGround";
		ground.AddComponent<Collider>();
		ground.AddComponent<FootEffect>().effect = Prefab(dust);
		GameObject grenade = Obj("Grenade", null, 2, 2);
		grenade.AddComponent<Grenade>();
		// The grenade's body and trail take the default position, so they sit at the world origin,
		// offset by -2, -2 from the grenade.
		Obj("GrenadeBody", grenade.transform);
		Obj("GrenadeTrail", grenade.transform);
		Obj("PlayerDisplay").AddComponent<PlayerDisplay>();
	}
}
