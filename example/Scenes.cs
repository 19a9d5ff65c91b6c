// The game's scenes, built in code the way the scene files would hold them: objects, names,
// references and the values set in the inspector. No game logic lives here; it is in src/.
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// galaxyNames, levelStrings, galaxyThemes and initialStates are parallel arrays indexed by
	/// galaxy. For example, index 0 is Hello World, with levels S_00, K_01, K_02 and K_29, theme
	/// HELLOWORLD and state AVAILABLE. Adding a galaxy means extending all four arrays and the
	/// fixed sizes of 5 in BuildMain, BuildLevel and BuildInterface.
	/// </summary>
	public static readonly string[] galaxyNames = { "Hello World", "High Grounds", "Earth", "Core", "Tr0n" };
	public static readonly string[] levelStrings = { "S_00, K_01, K_02, K_29", "H_01, H_02, H_03", "E_01, E_02, E_03", "C_01, C_02, C_03", "T_01, T_02, T_03" };
	static readonly galaxyThemeManager.galaxyTheme[] galaxyThemes = { galaxyThemeManager.galaxyTheme.HELLOWORLD, galaxyThemeManager.galaxyTheme.HIGHGROUNDS, galaxyThemeManager.galaxyTheme.EARTH, galaxyThemeManager.galaxyTheme.CORE, galaxyThemeManager.galaxyTheme.TRON };
	static readonly Galaxy.GALAXY_STATE[] initialStates = { Galaxy.GALAXY_STATE.AVAILABLE, Galaxy.GALAXY_STATE.LOCKED, Galaxy.GALAXY_STATE.LOCKED, Galaxy.GALAXY_STATE.STORE_ITEM, Galaxy.GALAXY_STATE.STORE_ITEM };
	static gameINFO.paymentModel payModel;
	/// <summary>
	/// Register fills this map from each level scene name to the index of its galaxy, so BuildLevel
	/// can pick the theme: "LVL_E_02" maps to 2, which is Earth. If an id appears twice, the map
	/// keeps the galaxy registered last.
	/// </summary>
	static readonly Dictionary<string, int> galaxyOfScene = new Dictionary<string, int>();

	/// <summary>Registers the scenes in build order: boot, MAIN, the levels, gameEnd.</summary>
	public static void Register(gameINFO.paymentModel model)
	{
		// The model is kept until the boot scene is built, because BuildBoot hands it to gameINFO
		// only then.
		payModel = model;
		// The list order is the build order: boot is 0, MAIN is 1, the levels follow in galaxy
		// order and gameEnd comes last. Start loads index 0 expecting boot.
		List<string> names = new List<string> { "boot", "MAIN" };
		for (int i = 0; i < levelStrings.Length; i++) {
			// Splitting on ',' leaves spaces around each id, hence the Trim. Each id is added both
			// to the scene list and to the galaxy map.
			foreach (string id in levelStrings[i].Split(',')) {
				names.Add(SceneOf(id.Trim()));
				galaxyOfScene[SceneOf(id.Trim())] = i;
			}
		}
		names.Add("gameEnd");
		// Build is handed over together with the names; it builds any scene from its name alone.
		Host.RegisterScenes(Build, names.ToArray());
	}

	/// <summary>What the player sees at launch: the boot scene, then the menu.</summary>
	public static void Start(gameINFO.paymentModel model)
	{
		// Register must come first, since it sets payModel and the galaxy map that the builders
		// read.
		Register(model);
		Application.LoadLevel(0);
		// One second passes in the boot scene and two in the menu before the host reads its first
		// command.
		Host.Run(1f);
		Application.LoadLevel("MAIN");
		Host.Run(2f);
	}

	public static string SceneOf(string id)
	{
		// The tutorial id S_00 is the only one outside the LVL_ pattern: S_00 gives "lvl1_start",
		// while K_01 gives "LVL_K_01". nwLevelSelection and nwMAIN repeat this mapping, so all
		// three must change together.
		return id == "S_00" ? "lvl1_start" : "LVL_" + id;
	}

	static void Build(string scene)
	{
		// Any name other than boot, MAIN or gameEnd is built as a level. BuildLevel then looks the
		// name up in galaxyOfScene, and the dictionary indexer throws KeyNotFoundException for a
		// name Register did not add.
		if (scene == "boot") {
			BuildBoot();
		} else if (scene == "MAIN") {
			BuildMain();
		} else if (scene == "gameEnd") {
			Label("gameEnd", null, "THE END");
			Add<goToMAIN_MENU>(Obj("MENU_BTN"));
		} else {
			BuildLevel(scene);
		}
	}

	/// <summary>
	/// A parent is optional. An object made inactive here is invisible to GameObject.Find until
	/// something activates it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent(typeof(T)) as T;
	}

	static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
	{
		UILabel label = Add<UILabel>(Obj(name, parent, active));
		label.text = text;
		return label;
	}

	/// <summary>
	/// Tweens are added disabled, so none of them runs as soon as the scene is built.
	/// </summary>
	static T Tween<T>(GameObject go) where T : UITweener
	{
		T tween = Add<T>(go);
		tween.enabled = false;
		return tween;
	}

	/// <summary>
	/// Particle objects always start inactive.
	/// </summary>
	static GameObject Particles(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent, false);
		Add<ParticleSystem>(go);
		return go;
	}

	/// <summary>
	/// The texture is 2 by 2 pixels; only its name tells one texture from another.
	/// </summary>
	static Texture Art(string name)
	{
		return new Texture2D(2, 2) { name = name };
	}

	static void BuildBoot()
	{
		// gameINFO receives the payment model that Register stored.
		Add<gameINFO>(Obj("gameINFO")).payModel = payModel;
		Add<nwAdManager>(Obj("_nwAdManager"));
		Add<nwCrashReporterStart>(Obj("CrashReporter"));
		Add<nwEveryPlay>(Obj("Everyplay"));
		Add<Chartboost>(Obj("Chartboost"));
	}

	static void BuildMain()
	{
		GameObject root = Obj("UI Root");
		MENU menu = Add<MENU>(Obj("MENU"));
		// GALAXY_SELECTION, LEVEL_SELECTION and OPTIONS sit under screens, so moving screens with
		// posTweener moves all three together. INTRO and LOADING hang directly under the root and
		// stay in place.
		GameObject screens = Obj("screens", root);
		menu.posTweener = Tween<TweenPosition>(screens);
		menu.INTRO = Obj("INTRO", root);
		menu.GALAXY_SELECTION = Obj("GALAXY_SELECTION", screens);
		menu.LEVEL_SELECTION = Obj("LEVEL_SELECTION", screens);
		menu.OPTIONS = Obj("OPTIONS", screens);
		menu.LOADING = Obj("LOADING", root);
		menu.PFX = Particles("PFX", root);
		// unlock starts inactive under LEVEL_SELECTION, and both particle objects beside it start
		// inactive too.
		menu.unlock = Obj("unlock", menu.LEVEL_SELECTION, false);
		menu.particlesCore = Particles("particlesCore", menu.LEVEL_SELECTION);
		menu.particlesTron = Particles("particlesTron", menu.LEVEL_SELECTION);
		// Once its tween is enabled, the locked-galaxy label fades from alpha 1 to 0 over 3
		// seconds.
		menu.galaxyLockedLabel = Label("galaxyLockedLabel", root);
		menu.galaxyLockedTextTween = Tween<TweenAlpha>(menu.galaxyLockedLabel.gameObject);
		menu.galaxyLockedTextTween.from = 1f;
		menu.galaxyLockedTextTween.to = 0f;
		menu.galaxyLockedTextTween.duration = 3f;
		menu.galaxyLockedAnimTween = Tween<TweenPosition>(Obj("lockShake", root));
		menu.ambientColor = new Color(0.4f, 0.4f, 0.5f);
		menu.giveAwardsAt = new int[] { 3, 5, 6 };
		// The transition object gets a UITexture, then transitionFX, then a half-second alpha
		// tween. The tween is kept in no field, so code that needs it must find it on the object.
		GameObject transition = Obj("transition", root);
		Add<UITexture>(transition);
		menu.transition = Add<transitionFX>(transition);
		Tween<TweenAlpha>(transition).duration = 0.5f;
		menu.BG_colorTween = Tween<TweenColor>(Add<UITexture>(Obj("BG", root)).gameObject);
		menu.LEVEL_BG = Add<UITexture>(Obj("LEVEL_BG", root, false));
		menu.LEVEL_Alpha_Tween = Tween<TweenAlpha>(menu.LEVEL_BG.gameObject);
		menu.fadeToBlack = Tween<TweenAlpha>(Add<UITexture>(Obj("fadeToBlack", root)).gameObject);
		menu.loadingPlayButton = Obj("loadingPlayButton", menu.LOADING);
		menu.wooshStart = Add<AudioSource>(Obj("wooshStart", root));
		menu.GC_Reminder = Obj("GC_Reminder", root, false);
		menu.optionsCharPopup = Add<Animation>(Obj("optionsCharPopup", menu.OPTIONS));
		menu.galaxyAnimation = Add<Animation>(menu.GALAXY_SELECTION);
		menu.galaxyAnimation.clip = new AnimationClip { name = "galaxiesIn" };
		menu.backButton = Obj("BACK", root);
		Tween<TweenScale>(Obj("backIcon", menu.backButton));
		menu.unlockBtn = Add<UITexture>(Obj("unlockBtn", menu.LEVEL_SELECTION));
		menu.getMoreGames = Add<nwGetMoreGames>(Obj("moreGames", root));
		// The single DRAG object fills both DRAG and galaxyDrag. It carries the grid and a
		// disabled SpringPanel, and the galaxy labels are parented to it below.
		menu.DRAG = Obj("DRAG", menu.GALAXY_SELECTION);
		menu.galaxyDrag = menu.DRAG;
		menu.galaxyGrid = Add<UIGrid>(menu.DRAG);
		Add<SpringPanel>(menu.DRAG).enabled = false;
		// galaxyHint starts inactive; delayedEnable activates it 2 seconds after its own Start.
		menu.galaxyDelay = Add<delayedEnable>(Obj("galaxyDelay", root));
		menu.galaxyDelay.target = Obj("galaxyHint", root, false);
		menu.galaxyDelay.delay = 2f;
		GameObject character = Obj("popChar", root, false);
		Add<Animation>(character).clip = new AnimationClip { name = "popIn" };
		menu.charObject = Add<popChar>(character);

		menu.unlockTexts = new UILabel[4];
		string[] unlockNames = { "unlockHG", "unlockEA", "unlockCO", "unlockTR" };
		for (int i = 0; i < 4; i++) {
			// All four unlock labels under OPTIONS start with the same text.
			menu.unlockTexts[i] = Label(unlockNames[i], menu.OPTIONS, "unlocks 3 levels");
		}

		nwGalaxyManager galaxyManager = Add<nwGalaxyManager>(Obj("galaxyManager", root));
		menu.galaxyManager = galaxyManager;
		// The two manager arrays and Galaxies are indexed like galaxyNames, so galaxies[i],
		// galaxyInstanceObject[i] and Galaxies[i] describe the same galaxy.
		galaxyManager.galaxies = new Galaxy[5];
		galaxyManager.galaxyInstanceObject = new GameObject[5];
		nwLevelSelection levelSelector = Add<nwLevelSelection>(menu.LEVEL_SELECTION);
		menu.levelSelector = levelSelector;
		levelSelector.menu = menu;
		levelSelector.galaxyTitle = Label("galaxyTitle", menu.LEVEL_SELECTION);
		levelSelector.levelGrid = Obj("levelGrid", menu.LEVEL_SELECTION);
		levelSelector.Galaxies = new GalaxyLevels[5];
		for (int i = 0; i < 5; i++) {
			// Each galaxy is a label on DRAG, placed 800 units apart on x, so index 2 sits at x =
			// 1600. Galaxy is added to the label itself, so nwGalaxyManager.initGalaxyGraphics
			// finds that label as the object's UIWidget and writes the galaxy state into its text.
			UILabel galaxyLabel = Label(galaxyNames[i], menu.DRAG);
			galaxyLabel.transform.localPosition = new Vector3(800f * i, 0f, 0f);
			Galaxy galaxy = Add<Galaxy>(galaxyLabel.gameObject);
			galaxy.galaxyName = galaxyNames[i];
			galaxy.galaxyState = initialStates[i];
			galaxy.galaxyTexture = Art(galaxyNames[i]);
			galaxy.levelSelectBGTexture = Art(galaxyNames[i] + " background");
			galaxy.menu = menu;
			galaxyManager.galaxies[i] = galaxy;
			galaxyManager.galaxyInstanceObject[i] = galaxyLabel.gameObject;
			// GalaxyName must equal galaxy.galaxyName apart from case, because
			// nwLevelSelection.INIT_LEVELS matches Galaxy.currentGalaxy against it.
			levelSelector.Galaxies[i] = new GalaxyLevels { GalaxyName = galaxyNames[i], LEVEL_STRING = levelStrings[i] };
		}

		nwBuyPopup buy = Add<nwBuyPopup>(Obj("BuyPopup", root));
		menu.nwBuyPopupInstance = buy;
		// The buy popup opens by scaling from a tenth of full size to full size in 0.3 seconds. It
		// closes by moving to y = -1000 over the same time.
		buy.popup = Obj("popup", buy.gameObject, false);
		buy.openTween = Tween<TweenScale>(buy.popup);
		buy.openTween.from = Vector3.one / 10f;
		buy.openTween.to = Vector3.one;
		buy.openTween.duration = 0.3f;
		buy.closeTween = Tween<TweenPosition>(buy.popup);
		buy.closeTween.to = new Vector3(0f, -1000f, 0f);
		buy.closeTween.duration = 0.3f;
		GameObject buyChar = Obj("buyChar", buy.gameObject);
		// buyChar carries two position tweens, one kept as charTween and the other as
		// charCloseTween.
		buy.charTween = Tween<TweenPosition>(buyChar);
		buy.charCloseTween = Tween<TweenPosition>(buyChar);
		buy.galaxyName = Label("buyGalaxyName", buy.popup);
		buy.textLabel = Label("buyText", buy.popup, "Unlock all its levels");
		buy.buyMat = Add<MeshRenderer>(Obj("buyImage", buy.popup));
		buy.buyMat.sharedMaterial = new Material();
		// BUY_ONE and BUY_ALL get no components here.
		Obj("BUY_ONE", buy.popup);
		Obj("BUY_ALL", buy.popup);

		nadw promo = Add<nadw>(Obj("nadw", root));
		promo.adObj = Obj("adBig", promo.gameObject, false);
		promo.adObj2 = Obj("adSmall", promo.gameObject, false);
		// Both ad holders, the image and the icon frame start inactive. The box collider goes on
		// adBig and the sphere collider on adSmall.
		promo.TG = Add<UITexture>(Obj("adImage", promo.adObj, false));
		promo.TI = Add<UITexture>(Obj("adIcon", Obj("adIconFrame", promo.adObj2, false)));
		promo.bCol = Add<BoxCollider>(promo.adObj);
		promo.sCol = Add<SphereCollider>(promo.adObj2);
		promo.startTween = Tween<TweenAlpha>(promo.adObj);
		promo.endTween = Tween<TweenAlpha>(promo.adObj2);

		nwAchievements achievements = Add<nwAchievements>(Obj("Achievements", root));
		GameObject achPopup = Obj("achPopup", achievements.gameObject);
		// The achievement popup moves from y = 500 over half a second once its tween is enabled.
		achievements.posTweener = Tween<TweenPosition>(achPopup);
		achievements.posTweener.from = new Vector3(0f, 500f, 0f);
		achievements.posTweener.duration = 0.5f;
		achievements.title = Label("achTitle", achPopup);
		achievements.desc = Label("achDesc", achPopup);
		achievements.image = Add<UITexture>(Obj("achImage", achPopup));
		achievements.widgets = new UIWidget[] { achievements.title, achievements.desc, achievements.image };
		achievements.PS = Add<ParticleSystem>(Obj("achParticles", achievements.gameObject));
		achievements.achievements = new achievement[] {
			new achievement { name = "spacecadet", full_name = "Space Cadet", description = "Finish the tutorial" },
			new achievement { name = "redshift", full_name = "Redshift", description = "Finish Hello World" },
			new achievement { name = "qgrav", full_name = "Quantum Gravity", description = "Finish High Grounds" },
			new achievement { name = "mverse", full_name = "Multiverse", description = "Finish Earth" }
		};

		BuildDebugPanel(root);
	}

	static void BuildDebugPanel(GameObject root)
	{
		GameObject panel = Obj("DebugPanel", root);
		nwDebugOptions options = Add<nwDebugOptions>(panel);
		options.livesGroup = Obj("livesGroup", panel);
		options.emptyStarGroup = Obj("emptyStarGroup", panel);
		// Each pair of toggles shares a group name and has isGroup set. HIDESTARUI and SHOWTIMER
		// get a null group, so isGroup is false, and only these two are collected in toggleObjs.
		DebugToggle("LIVES", options.livesGroup, options, "LIVES_MODE");
		DebugToggle("NO_LIVES", options.livesGroup, options, "LIVES_MODE");
		DebugToggle("EMPTY_STARS", options.emptyStarGroup, options, "EMPTY_STARUI");
		DebugToggle("NO_EMPTY_STARS", options.emptyStarGroup, options, "EMPTY_STARUI");
		options.toggleObjs = new GameObject[] { DebugToggle("HIDESTARUI", panel, options, null), DebugToggle("SHOWTIMER", panel, options, null) };
		Localization localization = Add<Localization>(Obj("Localization", panel));
		localization.languages = new TextAsset[] { new TextAsset { name = "English" }, new TextAsset { name = "Deutsch" } };
		localization.currentLanguage = "English";
		GameObject mode = Obj("gameMode", panel);
		// The game-mode popup offers two items, NORMAL and RELAXED; nwDebugGameMode sits on the
		// same object.
		Add<UIPopupList>(mode).items.AddRange(new string[] { "NORMAL", "RELAXED" });
		Add<nwDebugGameMode>(mode);
		Add<nwDebugInfo>(Label("debugInfo", panel).gameObject);
		Add<nwDeletePrefabOnClick>(Obj("DELETE_PREFS", panel));
	}

	static GameObject DebugToggle(string xname, GameObject parent, nwDebugOptions options, string groupName)
	{
		// Each toggle is named "toggle_" plus xname and carries a UIToggle next to an nwDbugToggle
		// that points back at options.
		GameObject go = Obj("toggle_" + xname, parent);
		Add<UIToggle>(go);
		nwDbugToggle toggle = Add<nwDbugToggle>(go);
		toggle.dbugScript = options;
		toggle.xname = xname;
		toggle.isGroup = groupName != null;
		toggle.groupName = groupName;
		return go;
	}

	static void BuildLevel(string scene)
	{
		// Only the tutorial scene lvl1_start counts as the intro. There, gameScene starts inactive
		// and BuildIntro adds the intro objects.
		bool intro = scene == "lvl1_start";
		// GAMEMANAGER is made first and left active, so the GameObject.Find for it further down
		// succeeds.
		Add<GAMEMANAGER>(Obj("GAMEMANAGER"));
		nwMAIN main = Add<nwMAIN>(Obj("_MAIN SCRIPT"));
		// The theme comes from the scene's galaxy index: LVL_C_01 gives 3, which is CORE. nwMAIN
		// later uses the theme's number to pick the award screen from galaxyWinStuff.
		main.currentTheme = galaxyThemes[galaxyOfScene[scene]];

		GameObject level = Obj("LEVEL");
		main.levelContainer = Obj("LEVEL MAIN", level);
		for (int i = 0; i < 3; i++) {
			// The three blocks lie in a row under LEVEL MAIN at x = 0, -1 and -2, all at y = -1.
			Add<MeshRenderer>(Obj("block" + i, main.levelContainer)).transform.localPosition = new Vector3(-i, -1f, 0f);
		}
		iphoneLight lights = Add<iphoneLight>(Obj("lights", level));
		// The sun light starts inactive, and the fill light is a child of lights.
		lights.xlight = Add<Light>(Obj("sun", level, false));
		Add<Light>(Obj("fill", lights.gameObject));

		GameObject rig = Obj("CameraRig");
		Camera mainCam = Add<Camera>(Obj("Main Camera", rig));
		// Tagging this camera MainCamera makes it Camera.main; the 2D camera stays untagged.
		mainCam.tag = "MainCamera";
		Camera uiCam = Add<Camera>(Obj("2D Camera"));

		nwCharacter character = BuildCharacter(main);
		nwGUI gui = BuildInterface(character, uiCam);
		gui.gameManager = GameObject.Find("GAMEMANAGER").GetComponent(typeof(GAMEMANAGER)) as GAMEMANAGER;

		galaxyThemeManager themes = Add<galaxyThemeManager>(Obj("ThemeManager"));
		themes.themes = new galaxyThemeIngame[5];
		for (int i = 0; i < 5; i++) {
			// Five themes are made, one per enum value in order, and the red part of the ambient
			// light rises by 0.1 per index: theme 4 gets (0.7, 0.3, 0.4).
			themes.themes[i] = new galaxyThemeIngame {
				theme = (galaxyThemeManager.galaxyTheme)i,
				characterBody = new Material { name = "body" + i },
				characterFace = new Material { name = "face" + i },
				levelMaterial = new Material { name = "level" + i },
				ambientLight = new Color(0.3f + 0.1f * i, 0.3f, 0.4f),
				arrowColor = new Color(1f, 1f, 1f, 0.5f),
				arrowColorHighlight = Color.white,
				timerColor = Color.white
			};
		}
		Add<ITEMS>(Obj("ITEMS"));

		for (int i = 1; i <= 3; i++) {
			nwCollectable star = Add<nwCollectable>(Obj("STAR" + i, level));
			star.transform.localPosition = new Vector3(0f, 0.5f, i);
			// nwMAIN ends the level when every star in its starList that has mustBeCollected set
			// is collected. Here STAR1 and STAR2 are required and STAR3 is optional. The stars sit
			// at z = 1, 2 and 3, each with a trigger sphere.
			star.mustBeCollected = i < 3;
			Add<AudioSource>(star.gameObject);
			Add<SphereCollider>(star.gameObject).isTrigger = true;
			star.collectMesh = Obj("starMesh", star.gameObject);
			Add<MeshRenderer>(star.collectMesh);
			star.particlesCollect = Add<ParticleSystem>(Obj("collectFX", star.gameObject, false));
			star.particlesAfter = Add<ParticleSystem>(Obj("afterFX", star.gameObject, false));
		}
		BuildCrumblingPlatform(level);

		// gameScene, which holds the dpad and the guide button, is inactive only in the intro
		// scene.
		GameObject gameScene = Obj("gameScene", null, !intro);
		BuildDpad(gui, uiCam, gameScene);
		// The guide line starts inactive, and guideEnable holds it as gObject. Its three points go
		// from the origin one step right, then one step forward.
		GameObject guide = Obj("guideLine", null, false);
		Add<LineRenderer>(guide);
		lineSmoother smoother = Add<lineSmoother>(guide);
		smoother.positions = new Vector3[] { Vector3.zero, Vector3.right, Vector3.right + Vector3.forward };
		Add<moveGuide>(guide).uiNW = gui;
		guideEnable guideButton = Add<guideEnable>(Obj("GUIDE_BTN", gameScene));
		guideButton.gObject = guide;
		guideButton.charScript = character;

		Add<lerpChar>(Obj("charShadow", level)).characterObj = character;
		LVL_SELECT select = Add<LVL_SELECT>(Obj("LVL_SELECT"));
		select.fadeToBlack = Add<UIPanel>(Obj("levelFade", select.gameObject));
		// Both buttons hang under the interface object. MENU_BTN uses the LEVEL_SELECTION action
		// type and GALAXIES_BTN uses GALAXY_SELECTION.
		Add<goToMAIN_MENU>(Obj("MENU_BTN", gui.gameObject)).menuActionType = goToMAIN_MENU.actionType.LEVEL_SELECTION;
		Add<goToMAIN_MENU>(Obj("GALAXIES_BTN", gui.gameObject)).menuActionType = goToMAIN_MENU.actionType.GALAXY_SELECTION;
		Add<nwEndScreenRate>(Obj("RATE_BTN", gui.gameObject));
		BuildHelpers(gui, character);
		if (intro) {
			BuildIntro(character, gui, mainCam, gameScene);
		}
	}

	static nwCharacter BuildCharacter(nwMAIN main)
	{
		GameObject go = Obj("CHARACTER_SYSTEM");
		// The Player tag lets Program.PrintScreen find the character and print its position after
		// each command.
		go.tag = "Player";
		go.transform.position = new Vector3(0f, 0.5f, 0f);
		nwCharacter character = Add<nwCharacter>(go);
		character.charBoxCollider = Add<SphereCollider>(go);
		character.mainCharController = Add<CharacterController>(go);
		character.charAnimations = Add<Animation>(go);
		character.defaultMask = 1;
		// The antenna curve rises from 0 to 1 at time 0.5 and falls back to 0 at time 1.
		character.antennaAnim = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
		GameObject antenna = Obj("Antenna1", go);
		Obj("Antenna_E", antenna);
		// charScript on the antenna collider is left unset here; nwCharacter.Start sets it.
		character.antennaCollider = Add<nwAntennaCollider>(Obj("antennaCollider", antenna));
		nwCharacterFaceAnimator face = Add<nwCharacterFaceAnimator>(Obj("face", go));
		face.targetMaterial = new Material { name = "faceSheet" };
		// The face animator gets a sheet of 16 columns by 16 rows.
		face.columns = 16;
		face.rows = 16;
		MeshRenderer body = Add<MeshRenderer>(Obj("body", go));
		nwAssignCharacterMaterials assign = Add<nwAssignCharacterMaterials>(body.gameObject);
		assign.meshRender = body;
		// The same material instance is both the face animator's target and the body's second
		// material.
		assign.materials = new Material[] { new Material { name = "body" }, face.targetMaterial };
		return character;
	}

	static nwGUI BuildInterface(nwCharacter character, Camera uiCam)
	{
		nwGUI gui = Add<nwGUI>(Obj("USER INTERFACE"));
		gui.charScript = character;
		gui.pausePanel = Add<UIPanel>(Obj("PAUSE", gui.gameObject, false));
		gui.ingameTimer = Label("timer", gui.gameObject);
		gui.rotationHighlighter = Add<nwRotationHighlighter>(Obj("rotationArrows", gui.gameObject));
		gui.rotationHighlighter.arrows = new UISprite[] { Add<UISprite>(Obj("rotateLeft", gui.rotationHighlighter.gameObject)), Add<UISprite>(Obj("rotateRight", gui.rotationHighlighter.gameObject)) };
		gui.galaxyWinStuff = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// One inactive win object is made per theme and named after the enum, for example
			// WIN_EARTH. nwMAIN indexes this array by the current theme and takes the first
			// nwAwardUI beneath it, inactive ones included, so each needs its AWARD.
			gui.galaxyWinStuff[i] = Obj("WIN_" + (galaxyThemeManager.galaxyTheme)i, gui.gameObject, false);
			BuildAward(gui.galaxyWinStuff[i]);
		}
		return gui;
	}

	static void BuildAward(GameObject parent)
	{
		// AWARD starts inactive; nwMAIN.finishLevel activates it.
		nwAwardUI award = Add<nwAwardUI>(Obj("AWARD", parent, false));
		GameObject go = award.gameObject;
		Add<AudioSource>(go);
		award.praiseH = Label("praiseHeader", go);
		award.praise = Label("praise", go);
		award.progressLabel = Label("progress", go);
		award.progressBars = new UIWidget[] { Add<UISprite>(Obj("progressBar", go)) };
		award.blinkingStuff = new UIWidget[] { Label("tapNext", go, "NEXT LEVEL") };
		award.bigCups = new UITexture[] { Add<UITexture>(Obj("bigCup", go)) };
		award.awards = new Texture[] { Art("bronze"), Art("silver"), Art("gold") };
		award.cupTextures = new UITexture[3];
		for (int i = 0; i < 3; i++) {
			award.cupTextures[i] = Add<UITexture>(Obj("cup" + i, go));
		}
		award.characterTextures = new Texture[] { Art("char0"), Art("char1"), Art("char2"), Art("char3") };
		award.character = Add<UITexture>(Obj("awardChar", go));
		award.cupSound = new AudioClip { name = "cup" };
		award.galaxySound = new AudioClip { name = "galaxy" };
		award.galaxyCompleteParticles = Add<ParticleSystem>(Obj("galaxyParticles", go));
		award.awardBG = Add<UITexture>(Obj("awardBG", go));
		UIAnchor anchor = Add<UIAnchor>(Obj("anchor", go));
		Add<UIStretch>(anchor.gameObject);
		award.anchors = new UIAnchor[] { anchor };
	}

	static void BuildCrumblingPlatform(GameObject level)
	{
		GameObject go = Obj("CRUMBLE", level);
		// The crumbling trigger sits one unit right of the level origin. fragments and smoke start
		// inactive, while crumbleObj and the solid block start active.
		go.transform.localPosition = Vector3.right;
		Add<BoxCollider>(go).isTrigger = true;
		nwCrumblingPlatform platform = Add<nwCrumblingPlatform>(go);
		platform.crumbleObj = Obj("crumbleObj", go);
		Add<MeshRenderer>(Obj("crumbleMesh", platform.crumbleObj));
		platform.nonFragmented = Add<BoxCollider>(Obj("block", go));
		platform.fragmentedBlock = Obj("fragments", go, false);
		Add<MeshRenderer>(Obj("fragment", platform.fragmentedBlock));
		platform.smoke = Add<ParticleSystem>(Obj("smoke", go, false));
	}

	static void BuildDpad(nwGUI gui, Camera uiCam, GameObject parent)
	{
		nwDpad dpad = Add<nwDpad>(Obj("DPAD", parent));
		dpad.nwUI = gui;
		dpad.CAM2D = uiCam;
		dpad.xCenter = Obj("dpadCenter", dpad.gameObject);
		// The dpad centre is placed at (160, 160, 0) in world space.
		dpad.xCenter.transform.position = new Vector3(160f, 160f, 0f);
		dpad.arrows = new UISprite[4];
		// The arrows are stored in the order TL, TR, BL, BR. Each gets a scale pulse from 1.2 down
		// to 1 over 0.2 seconds.
		string[] corners = { "arrowTL", "arrowTR", "arrowBL", "arrowBR" };
		for (int i = 0; i < 4; i++) {
			dpad.arrows[i] = Add<UISprite>(Obj(corners[i], dpad.gameObject));
			TweenScale pulse = Tween<TweenScale>(dpad.arrows[i].gameObject);
			pulse.from = Vector3.one * 1.2f;
			pulse.to = Vector3.one;
			pulse.duration = 0.2f;
		}
	}

	static void BuildHelpers(nwGUI gui, nwCharacter character)
	{
		ifTablet tablet = Add<ifTablet>(Obj("ifTablet", gui.gameObject));
		tablet.tabletObject = Obj("tabletLayout", tablet.gameObject);
		tablet.phoneObject = Obj("phoneLayout", tablet.gameObject);
		UIAnchor corner = Add<UIAnchor>(Obj("leftAnchor", gui.gameObject));
		// The anchor sits 400 units to the left, and nwAlign is given it with an x offset of 0.1
		// and x set.
		corner.transform.localPosition = new Vector3(-400f, 0f, 0f);
		nwAlign align = Add<nwAlign>(Obj("alignedButton", gui.gameObject));
		align.alignBy = corner;
		align.xOffset = 0.1f;
		align.x = true;
		nwAnimDelay animDelay = Add<nwAnimDelay>(Obj("animDelay", gui.gameObject));
		animDelay.anim = Add<Animation>(animDelay.gameObject);
		animDelay.anim.clip = new AnimationClip { name = "hintBounce" };
		animDelay.delay = 1f;
		nwDisableObject disable = Add<nwDisableObject>(Obj("hintTimer", gui.gameObject));
		// The hint label is the object handed to nwDisableObject, with a wait time of 3 seconds.
		disable.obj = Label("hint", gui.gameObject, "Tap the arrows to move").gameObject;
		disable.waitTime = 3f;
		nwDisableRenderer editorOnly = Add<nwDisableRenderer>(Obj("editorGizmo", gui.gameObject));
		editorOnly.rend = Add<MeshRenderer>(editorOnly.gameObject);
		// charMarker is given the character's transform as the one to follow.
		Add<nwFollowObject>(Obj("charMarker")).transformToFollow = character.transform;
	}

	static void BuildIntro(nwCharacter character, nwGUI gui, Camera mainCam, GameObject gameScene)
	{
		Add<AudioSource>(Obj("music"));
		GameObject introScene = Obj("introScene");
		GameObject portal = Obj("portal", introScene);
		introScript script = Add<introScript>(Obj("introScript"));
		Add<AudioSource>(script.gameObject);
		script.charScript = character;
		script.attachForm = portal.transform;
		script.charRoot = character.transform;
		// charOrient is made as a child of the character.
		script.charOrient = Obj("charOrient", character.gameObject);
		script.fall = new AudioClip { name = "fall" };
		script.scaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		introEnd end = Add<introEnd>(Obj("intro"));
		end.GameCamera = mainCam;
		end.postIntroLight = Add<Light>(Obj("postIntroLight", null, false));
		// introEnd receives the game camera, the intro camera, both scene roots and two panels.
		// gamePanel is a UIPanel added directly to the interface object.
		end.introCam = Add<Camera>(Obj("introCam", introScene));
		end.introScene = introScene;
		end.gameScene = gameScene;
		end.tutorialScript = Obj("tutorial", gui.gameObject);
		end.gamePanel = Add<UIPanel>(gui.gameObject);
		end.blackFadePanel = Add<UIPanel>(Obj("blackFade", gui.gameObject));
		end.triggerObj = Obj("introTrigger", introScene).transform;
		end.buttonNext = Obj("SKIP", gui.gameObject);
		nwCharacterFaceAnimatorIntro introFace = Add<nwCharacterFaceAnimatorIntro>(Obj("introFace", introScene));
		introFace.targetMaterial = new Material();
		introFace.introAnim = Add<Animation>(introFace.gameObject);
	}
}
