// Does Unity's part for the game's scenes: builds them in code, wired as the inspector would, with
// art as blank placeholders and plain data for the arrays.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Index 0 is the menu, 1 the loading screen and 2 the game. EngineHost.Load runs the builder,
	/// then calls Awake and OnEnable on the new active objects and Start on all of them, so every
	/// field wired here is set before any of the game's own code runs.
	/// </summary>
	public static void Register()
	{
		EngineHost.Register(0, BuildMenu);
		EngineHost.Register(1, BuildLoading);
		EngineHost.Register(2, BuildGame);
	}

	/// <summary>
	/// Parents before setting the active flag, so an object made with active false is hidden along
	/// with anything later put under it. Look skips such objects, and Click reports them as not
	/// shown.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Adding a RectTransform makes it the object's transform, which the cast in Rect relies on.
	/// </summary>
	static GameObject UI(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.AddComponent<RectTransform>();
		return go;
	}

	/// <summary>
	/// The cast throws for objects made with Obj rather than UI. Sets the world position, not an
	/// anchored one, and returns the rect so the call can be stored straight into a RectTransform
	/// field.
	/// </summary>
	static RectTransform Rect(Component c, float x = 0, float y = 0)
	{
		var rect = (RectTransform)c.transform;
		rect.position = new Vector3(x, y, 0);
		return rect;
	}

	static Text Label(string name, GameObject parent)
	{
		return UI(name, parent).AddComponent<Text>();
	}

	static Image Img(string name, GameObject parent, bool active = true)
	{
		return UI(name, parent, active).AddComponent<Image>();
	}

	/// <summary>
	/// With no onClick the button has no listener, as for Locked below, yet Click still invokes it
	/// and reports nothing.
	/// </summary>
	static Button Btn(string name, GameObject parent, UnityAction onClick = null)
	{
		var button = UI(name, parent).AddComponent<Button>();
		if (onClick != null) button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>
	/// The listener ignores the new float and passes the slider itself, so handlers read
	/// slider.value. The lambda captures the local slider, which is set before AddListener runs.
	/// </summary>
	static Slider Sld(string name, GameObject parent, UnityAction<Slider> onChange = null)
	{
		var slider = UI(name, parent).AddComponent<Slider>();
		if (onChange != null) slider.onValueChanged.AddListener(v => onChange(slider));
		return slider;
	}

	static Transform Point(string name, float x, float z)
	{
		Transform point = Obj(name).transform;
		point.position = new Vector3(x, 0, z);
		return point;
	}

	/// <summary>
	/// Called by both BuildMenu and BuildGame because each Load destroys every root object not
	/// kept, so each scene gets its own AudioManager. The four background tracks loop and the
	/// effects do not. Each source is named like its field, which is the name Look lists for
	/// playing sounds.
	/// </summary>
	static void Audio()
	{
		var audio = Obj("AudioManager").AddComponent<AudioManager>();
		AudioSource Source(string name, bool loop = false)
		{
			var source = Obj(name, audio.gameObject).AddComponent<AudioSource>();
			source.loop = loop;
			return source;
		}
		audio.BG_Menu = Source("BG_Menu", true);
		audio.BG_MissionMod = Source("BG_MissionMod", true);
		audio.BG_EndlessMod = Source("BG_EndlessMod", true);
		audio.BG_BattleMod = Source("BG_BattleMod", true);
		audio.Sound_Button = Source("Sound_Button");
		audio.Sound_MissionComplete = Source("Sound_MissionComplete");
		audio.Sound_MissionFail = Source("Sound_MissionFail");
		audio.Sound_Die = Source("Sound_Die");
		audio.Sound_HeadShoot = Source("Sound_HeadShoot");
		audio.Sound_PlayerHurt = Source("Sound_PlayerHurt");
		audio.Sound_Bird = Source("Sound_Bird");
	}

	static void BuildMenu()
	{
		Obj("Main Camera").AddComponent<Camera>();
		Audio();
		var guns = Obj("GunsStorage").AddComponent<GunsStorage>();
		var panels = UI("GunPanelsStorage").AddComponent<GunPanelsStorage>();
		guns.guns = new GameObject[11];
		panels.panels = new GameObject[11];
		// Indices 0 through 10 fill both arrays of length 11; every gun model and panel starts
		// hidden.
		for (int i = 0; i <= 10; i++)
		{
			guns.guns[i] = Obj("GunModel" + i, guns.gameObject, false);
			guns.guns[i].AddComponent<WeaponRotate>();
			panels.panels[i] = UI("GunPanel" + i, panels.gameObject, false);
		}

		// Only MenuView starts active; the option, level select and weapon views start hidden and
		// are handed to the views that switch to them.
		var menu = UI("MenuView").AddComponent<MenuView>();
		var option = UI("OptionView", null, false).AddComponent<OptionView>();
		var levels = UI("LevelSelectView", null, false).AddComponent<LevelSelectView>();
		var weapons = UI("WeaponView", null, false).AddComponent<WeaponView>();

		GameObject m = menu.gameObject;
		menu.imageTitle = Img("Title", m);
		menu.buttonPlay = Btn("Play", m, menu.PlayCallBack);
		menu.buttonSetting = Btn("Setting", m, menu.SettingCallBack);
		menu.buttonSetting.gameObject.AddComponent<SettingBtnAnim>().rc = Rect(menu.buttonSetting);
		menu.buttonRank = Btn("Rank", m, menu.RankCallBack);
		menu.OptionViewObj = option.gameObject;
		menu.ModeViewObj = levels.gameObject;

		GameObject o = option.gameObject;
		option.MoveValueText = Label("MoveValue", o);
		option.LookValueText = Label("LookValue", o);
		option.MusicValueText = Label("MusicValue", o);
		option.SoundValueText = Label("SoundValue", o);
		option.moveSlider = Sld("MoveSlider", o, option.OnMoveSliderChange);
		option.lookSlider = Sld("LookSlider", o, option.OnLookSliderChange);
		option.musicSlider = Sld("MusicSlider", o, option.OnMusicSliderChange);
		option.soundSlider = Sld("SoundSlider", o, option.OnSoundSliderChange);
		Btn("MoveMinus", o, () => option.OnMinusMoveDown(option.moveSlider));
		Btn("MovePlus", o, () => option.OnPlusMoveDown(option.moveSlider));
		Btn("LookMinus", o, () => option.OnMinusSightDown(option.lookSlider));
		Btn("LookPlus", o, () => option.OnPlusSightDown(option.lookSlider));
		Btn("MusicMinus", o, () => option.OnMinusMusicDown(option.musicSlider));
		Btn("MusicPlus", o, () => option.OnPlusMusicDown(option.musicSlider));
		Btn("SoundMinus", o, () => option.OnMinusSoundDown(option.soundSlider));
		Btn("SoundPlus", o, () => option.OnPlusSoundDown(option.soundSlider));
		Btn("Back", o, option.BackCallBack);
		option.MenuObj = m;

		GameObject l = levels.gameObject;
		// The mode buttons sit 100 apart at y 100, 0 and -100, and their anchors sit 150 apart at
		// x -300.
		levels._buttonMission = Rect(Btn("Mission", l, levels.MissionCallBack), 0, 100);
		levels._buttonSurvival = Rect(Btn("Survival", l, levels.SurvivalCallBack), 0, 0);
		levels._buttonEndless = Rect(Btn("Endless", l, levels.EndlessCallBack), 0, -100);
		levels.anchorMissionRect = Rect(UI("MissionAnchor", l).transform, -300, 150);
		levels.anchorSurvivalRect = Rect(UI("SurvivalAnchor", l).transform, -300, 0);
		levels.anchorEndlessRect = Rect(UI("EndlessAnchor", l).transform, -300, -150);
		levels._imageMissionCrosshair = Img("MissionCrosshair", l, false).gameObject;
		levels._imageSurvivalCrosshair = Img("SurvivalCrosshair", l, false).gameObject;
		levels._imageEndlessCrosshair = Img("EndlessCrosshair", l, false).gameObject;
		levels._imageBlueLine = Img("BlueLine", l);
		// LevelPanel starts hidden, so the ten level buttons under it can't be clicked; Click
		// answers that they are not shown.
		levels._imageLevelGroupPanel = UI("LevelPanel", l, false);
		levels._buttonLevelArray = new Button[10];
		for (int i = 0; i < 10; i++)
		{
			// Copying into level on each pass matters: otherwise every lambda would share i, which
			// is 10 once the loop ends, and every button would call LevelCallBack(11). Button
			// index 0 calls level 1 and index 9 calls level 10.
			int level = i + 1;
			levels._buttonLevelArray[i] = Btn("Level" + level, levels._imageLevelGroupPanel, () => levels.LevelCallBack(level));
		}
		// Several views have a button named Back; Click takes the first shown one, so which Back
		// responds depends on which view is active.
		Btn("Back", l, levels.BackCallBack);
		levels.MenuViewObj = m;
		levels.WeaponViewObj = weapons.gameObject;

		GameObject w = weapons.gameObject;
		weapons._buttonEquipe = Btn("Equip", w, weapons.EquipeCallBack).gameObject;
		weapons._buttonUnEquipe = Btn("UnEquip", w, weapons.UnEquipeCallBack).gameObject;
		weapons._buttonLocked = Btn("Locked", w).gameObject;
		for (int i = 0; i <= 10; i++)
		{
			// gun is copied on each pass for the same reason as level above; the buttons are Gun0
			// to Gun10.
			int gun = i;
			Btn("Gun" + gun, w, () => weapons.GunButtonCallBack(gun));
		}
		Btn("Go", w, weapons.GoCallBack);
		Btn("Back", w, weapons.BackCallBack);
		weapons.LevelSelectViewObj = l;
	}

	static void BuildLoading()
	{
		var loading = UI("Loading").AddComponent<LoadingProgress>();
		loading.progressText = Label("LoadingText", loading.gameObject);
		loading.sliderCom = Sld("LoadingSlider", loading.gameObject);
	}

	/// <summary>
	/// An enemy prefab, kept out of the scene until GameLogic copies it in.
	/// </summary>
	static GameObject Enemy(string name)
	{
		GameObject enemy = Obj(name);
		enemy.AddComponent<CharacterDamage>();
		// LocationDamage reaches the enemy through transform.parent, so Head must stay a direct
		// child of the object that carries CharacterDamage.
		Obj("Head", enemy).AddComponent<LocationDamage>().headPart = true;
		var voice = Obj("Voice", enemy).AddComponent<AudioSource>();
		voice.gameObject.AddComponent<InitSoundVolume>().ASCom = voice;
		Obj("NameBoard", enemy).AddComponent<LookAtPlayer>();
		// Prefab walks the children present when it is called, so it must come after all parts are
		// added; any part added later would stay in the scene.
		EngineHost.Prefab(enemy);
		return enemy;
	}

	static void Stats(GameObject view, out Text headShoots, out Text kills, out Text time, out Text health)
	{
		headShoots = Label("HeadShots", view);
		kills = Label("Kills", view);
		time = Label("Time", view);
		health = Label("Health", view);
	}

	/// <summary>
	/// Scene 2 builds its own AudioManager again, then the player with its camera as a child, so
	/// the camera moves with it.
	/// </summary>
	static void BuildGame()
	{
		Audio();
		var logic = Obj("GameLogic").AddComponent<GameLogic>();
		var player = Obj("Player").AddComponent<FPSPlayer>();
		GameObject p = player.gameObject;
		Obj("Main Camera", p).AddComponent<Camera>();
		logic.playerObj = p;
		logic.FPSWalkerComponent = p.AddComponent<FPSRigidBodyWalker>();
		logic.FPSInputComponent = p.AddComponent<InputControl>();
		// Eleven guns, Weapon0 to Weapon10, each start with 30 loaded bullets, 60 spare and a cap
		// of 120; Weapon0 is the one the player holds first.
		logic.PlayerGuns = new WeaponBehavior[11];
		for (int i = 0; i <= 10; i++)
		{
			var gun = Obj("Weapon" + i, p).AddComponent<WeaponBehavior>();
			gun.bulletsLeft = 30;
			gun.ammo = 60;
			gun.maxAmmo = 120;
			logic.PlayerGuns[i] = gun;
		}
		player.WeaponBehaviorComponent = logic.PlayerGuns[0];
		logic.playerSpawnPos = new[] { Point("PlayerSpawn0", 0, 0), Point("PlayerSpawn1", 10, 0), Point("PlayerSpawn2", -10, 0) };
		logic.AIEnemyObj = Enemy("CilverFighterColliders");
		logic.enemyObjs = new[] { logic.AIEnemyObj };
		logic.enemySpawnPos = new[] { Point("EnemySpawn0", 0, 40) };
		logic.highAIEnemyObj = Enemy("CilverFighterColliders HighAI");
		logic.HidePointTrans_L = Point("HidePointL", -20, 20);
		logic.HidePointTrans_R = Point("HidePointR", 20, 20);
		logic.IgnorePlayerPoint = Point("IgnorePlayerPoint", 0, -10);
		logic.WayPointsArray = Obj("WayPoints").AddComponent<WaypointGroup>();
		// Kills a level (or an endless wave) takes: level n needs n + 1.
		logic.KillEnemies = new int[30];
		for (int i = 0; i < logic.KillEnemies.Length; i++) logic.KillEnemies[i] = i + 2;

		var hud = UI("GameHud_2").AddComponent<GameHudView>();
		GameObject h = hud.gameObject;
		hud.PlayerCom = player;
		hud.HealthSlider = Sld("HealthSlider", h);
		hud.BulletText = Label("BulletText", h);
		Btn("Pause", h, hud.OnPauseDown);
		logic.LevelText = Label("LevelText", h);
		logic.TimerText = Label("TimerText", h);
		logic.GameHud_2 = h;
		GameObject mobile = UI("MobileInput");
		// The same MobileInput object goes to both GameLogic and the HUD, and below to the pause
		// and win views.
		logic.MobileInputUI = hud.MobileInputObj = mobile;

		Image shotImage = Img("HeadShot", null, false);
		var shot = shotImage.gameObject.AddComponent<HeadShoot>();
		shot.HeadShootImgCom = shotImage;
		shot.HeadShootRectCom = Rect(shotImage);
		shot.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		logic.HeadShotObj = shot.gameObject;

		var pause = UI("PauseView", null, false).AddComponent<PauseView>();
		pause.GameHudObj = h;
		pause.MobileInputObj = mobile;
		Btn("Resume", pause.gameObject, pause.OnResumeDown);
		Btn("Rate", pause.gameObject, pause.OnRateDown);
		Btn("Menu", pause.gameObject, pause.OnMenuDown);
		logic.PauseView = hud.PauseViewObj = pause.gameObject;

		var win = UI("WinView", null, false).AddComponent<WinView>();
		win.PlayerCom = player;
		win.MobileInputObj = mobile;
		win.GameHudObj = h;
		Stats(win.gameObject, out win.headShootText, out win.killText, out win.timeText, out win.healthText);
		Btn("Next", win.gameObject, win.OnNextDown);
		Btn("Back", win.gameObject, win.OnBackDown);
		logic.WinView = win.gameObject;

		var lose = UI("LoseView", null, false).AddComponent<LoseView>();
		lose.PlayerCom = player;
		Stats(lose.gameObject, out lose.headShootText, out lose.killText, out lose.timeText, out lose.healthText);
		Btn("Retry", lose.gameObject, lose.OnRetryDown);
		Btn("Back", lose.gameObject, lose.OnBackDown);
		logic.LoseView = lose.gameObject;

		var shop = UI("BuyItemView", null, false).AddComponent<BuyItemView>();
		GameObject s = shop.gameObject;
		shop.PlayerMoneyText = Label("Money", s);
		shop.gunButtons = new GameObject[11];
		shop.GunCosts = new int[11];
		shop.AddAmmos = new int[11];
		for (int i = 0; i <= 10; i++)
		{
			int gun = i;
			shop.gunButtons[i] = Btn("Buy" + i, s, () => shop.OnBuyDown(gun)).gameObject;
			// Prices rise by 100 a gun: gun 0 costs 100 and gun 10 costs 1100. Every AddAmmos
			// entry is 60.
			shop.GunCosts[i] = 100 * (i + 1);
			shop.AddAmmos[i] = 60;
		}
		// The shop gets the very array GameLogic holds, not a copy, so both see the same eleven
		// WeaponBehavior components.
		shop.PlayerGuns = logic.PlayerGuns;
		Btn("Menu", s, shop.OnMenuDown);
		Btn("Next", s, shop.OnNextDown);
		logic.BuyItemView = s;
	}
}
