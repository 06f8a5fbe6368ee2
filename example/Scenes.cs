/*
 * Builds every scene the host can load. Register sets two layer rules and maps each level name to
 * a builder method, which Engine.Load later runs for the requested name; Host.Start calls Register
 * before the first load. Each builder first resets the shared slot counter, then creates named
 * objects, adds the game's scripts and writes their inspector values. Every builder except Splash
 * then calls Fill, which gives each still-empty public GUITexture or GUIText field of the scene's
 * scripts a placeholder element named after the field. GUI elements are placed on a 50-pixel grid
 * in creation order, so the order of the Tex and Text calls decides where each one appears.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part: every scene the scripts load, with the objects, components and inspector
/// values their scripts look up. Art is placeholder; no game rule is written here.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Index of the next free grid cell used by Gui, shared by every element a builder creates;
	/// each builder sets it back to 0 so its first element lands in the top left cell.
	/// </summary>
	static int slot;

	public static void Register()
	{
		// The game's physics settings: layer 11, where hit cones and passed overrun groups go, meets neither the car nor its chassis.
		Physics.IgnoreLayerCollision(11, LayerMask.NameToLayer("Default"), true);
		Physics.IgnoreLayerCollision(11, LayerMask.NameToLayer("chassie"), true);
		Engine.RegisterLevel("Splash", Splash);
		// Both loader scenes use the same builder and differ only in the isAmLoader flag.
		Engine.RegisterLevel("loader_aml", () => Loader(true));
		Engine.RegisterLevel("loader", () => Loader(false));
		Engine.RegisterLevel("MainMenu", MainMenu);
		// The HD menu name gets the same objects as the plain menu; no separate HD layout is
		// built.
		Engine.RegisterLevel("MainMenu_HD", MainMenu);
		Engine.RegisterLevel("SelectMenu", SelectMenu);
		// This scene has no builder method, so the slot reset is done inline before the script and
		// its Fill-made elements are created.
		Engine.RegisterLevel("FirstStartHelp", () => { slot = 0; Obj("Help").AddComponent<FirstStartHelp>(); Fill(); });
		Engine.RegisterLevel("Help", Help);
		// One scene per LevelProps.Stats entry, named TrackID_1 to TrackID_N; ids start at 1,
		// which is why Track reads Stats[id - 1].
		for (int i = 1; i <= LevelProps.Stats.Length; i++)
		{
			// A fresh copy for each lambda. A C# for loop shares one variable across iterations,
			// so capturing i would make every level build with Stats.Length + 1 when loaded later.
			int id = i;
			Engine.RegisterLevel("TrackID_" + id, () => Track(id));
		}
	}

	#region helpers

	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A GUI element drawn from its pixelInset alone, put in the next free place of a grid from the top left.</summary>
	static T Gui<T>(string name, int width, int height) where T : Behaviour
	{
		// Zero scale removes the screen-size terms from GUITexture.screenRect, so the element's
		// size comes from pixelInset alone.
		GameObject go = Obj(name);
		go.transform.localScale = new Vector3(0, 0, 1);
		// Worked example on an 800 by 480 screen: columns is 16. Slot 0 lands at (5, 435); slot 17
		// is column 1, row 1, at (55, 385). Rows move down the screen because screen y grows
		// upward.
		int columns = Screen.width / 50;
		Rect place = new Rect(5 + slot % columns * 50, Screen.height - 45 - slot / columns * 50, width, height);
		slot++;
		T element = go.AddComponent<T>();
		// A texture gets a blank image of its own size and the grid cell as pixelInset. A text
		// keeps only the cell's corner as pixelOffset, so width and height do not matter for
		// texts.
		if (element is GUITexture t)
		{
			t.texture = new Texture2D(width, height) { name = name };
			t.pixelInset = place;
		}
		if (element is GUIText text) text.pixelOffset = new Vector2(place.x, place.y);
		return element;
	}

	/// <summary>
	/// The 40 by 40 default fits inside one 50-pixel grid cell, leaving a 10-pixel gap between
	/// neighbours.
	/// </summary>
	static GUITexture Tex(string name, int width = 40, int height = 40) { return Gui<GUITexture>(name, width, height); }
	static GUIText Text(string name) { return Gui<GUIText>(name, 40, 40); }

	static AnimationClip Clip(string name, float length) { return new AnimationClip { name = name, length = length }; }

	/// <summary>An Animation with blank clips of a length; the first is the default clip, played only when asked.</summary>
	static T Anim<T>(T component, params (string name, float length)[] clips) where T : Component
	{
		Animation a = component.gameObject.AddComponent<Animation>();
		foreach (var c in clips) a.AddClip(Clip(c.name, c.length), c.name);
		a.clip = a.GetClip(clips[0].name);
		// Off so that Animation.Start does not play the default clip by itself; Splash turns it
		// back on for its logos.
		a.playAutomatically = false;
		return component;
	}

	static AudioSource Sound(GameObject go, string clip, float length)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		// The clip's length is what AudioSource.isPlaying compares the play time against when the
		// source is not looping.
		a.clip = new AudioClip { name = clip, length = length };
		return a;
	}

	static GUITexture[] Row(string name, int count, params (string, float)[] clips)
	{
		GUITexture[] row = new GUITexture[count];
		// Textures are named name0 to name(count - 1), and each gets the same clip list.
		for (int i = 0; i < count; i++) row[i] = Anim(Tex(name + i), clips);
		return row;
	}

	/// <summary>Every empty GUI field of the scene's scripts gets an element named after the field (a button's
	/// texture takes the button's name, its caption NAMECaption, any other field in a group GROUP.FIELD).</summary>
	static void Fill()
	{
		// Fields a builder has already set are left alone, so a builder must make its own
		// assignments before calling Fill, and anything that needs a Fill-made element must come
		// after it.
		foreach (GameObject go in Engine.Objects)
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
				Fill(b, null);
	}

	static void Fill(object target, string group)
	{
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Worked example: LevelController's field successMenu is visited with group null, so
			// its name is successMenu. Its field ButtonExit then becomes successMenu.ButtonExit.
			// For a button group such as StartButton, its texture takes the name StartButton and
			// its caption StartButtonCaption.
			string name = group == null ? f.Name : f.Name == "texture" ? group : f.Name == "caption" ? group + "Caption" : group + "." + f.Name;
			object value = f.GetValue(target);
			// Only public instance fields are visited. A GUI field is filled only when it is null.
			if (f.FieldType == typeof(GUITexture) && value == null) f.SetValue(target, Tex(name));
			else if (f.FieldType == typeof(GUIText) && value == null) f.SetValue(target, Text(name));
			else if (value != null && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.IsClass && !f.FieldType.IsArray && f.FieldType != typeof(string)) Fill(value, name);
		}
	}

	static GameObject Music(string clip, float length)
	{
		GameObject music = Obj("MusicNode");
		// Looping but not set to play on awake, so starting the music is left to the scene's
		// scripts.
		Sound(music, clip, length).loop = true;
		music.AddComponent<ContinuousMusicController>();
		return music;
	}

	#endregion

	static void Splash()
	{
		slot = 0;
		SplashController splash = Obj("Splash").AddComponent<SplashController>();
		// LogoA runs for 3 s and LogoB for 4 s. Notice and Notice2 keep the default no-autoplay
		// setting and run only when a script plays them.
		splash.LogoA = Anim(Tex("LogoA", 256, 128), ("logo_a", 3f));
		splash.LogoB = Anim(Tex("LogoB", 256, 128), ("logo_b", 4f));
		splash.LogoA.animation.playAutomatically = splash.LogoB.animation.playAutomatically = true;
		splash.Notice = Anim(Tex("Notice", 256, 64), ("notice_out", 1f));
		splash.Notice2 = Anim(Tex("Notice2", 256, 64), ("notice_out", 1f));
		GameObject music = Obj("SplashMusic");
		Sound(music, "splash_music", 8f).playOnAwake = true;
		music.AddComponent<SplashMusic>();
	}

	static void Loader(bool isAmLoader)
	{
		slot = 0;
		LoadingController loader = Obj("Loader").AddComponent<LoadingController>();
		loader.isAmLoader = isAmLoader;
		loader.houseAds = new[] {
			new LoadingController.HouseAd { name = "ad_racer", LD = new Texture2D(256, 128) { name = "ad_racer" } },
			new LoadingController.HouseAd { name = "ad_puzzle", LD = new Texture2D(256, 128) { name = "ad_puzzle" } } };
		loader.visuals.BarOverlayLD = new Texture2D(497, 30) { name = "status_bar_overlay" };
		loader.visuals.statusLD = new Texture2D(8, 10) { name = "status_bar" };
		loader.visuals.BarRelativePos = new Vector2(0, 20);
		// Anim accepts any component, so here the Animation is put on the lpo object and its
		// Transform is returned for the field.
		loader.lpo = Anim(Obj("lpo").transform, ("LPO_1", 2f));
		Fill();
	}

	static void MainMenu()
	{
		slot = 0;
		GameObject cam = Obj("Main Camera");
		cam.AddComponent<Camera>();
		CamMenuFX fx = cam.AddComponent<CamMenuFX>();
		fx.From = Obj("CamFrom").transform;
		fx.From.localPosition = new Vector3(0, 6, -20);
		fx.To = Obj("CamTo").transform;
		fx.To.localPosition = new Vector3(0, 2, -8);
		fx.To.localRotation = Quaternion.Euler(10, 0, 0);

		// The start button is built by hand before Fill so that GuiFixedPos can be given its
		// caption. Fill then leaves both fields as they are because they are no longer null.
		MainMenuController menu = Obj("Menu").AddComponent<MainMenuController>();
		menu.version = 1.3f;
		menu.MusicNode = Music("menu_music", 120f);
		menu.StartButton.texture = Tex("StartButton", 160, 48);
		menu.StartButton.caption = Text("StartButtonCaption");
		GuiFixedPos start = menu.StartButton.texture.gameObject.AddComponent<GuiFixedPos>();
		start.isRootAt = GuiFixedPos.rootAt.center;
		start.hightOffset = -80;
		start.HasCaption = true;
		start.Caption = menu.StartButton.caption;
		start.CaptionHeightFix = 8;

		GuiTextPos version = Text("version").gameObject.AddComponent<GuiTextPos>();
		version.WidthOffsetAdditive = 300;
		version.HeightOffsetAdditive = -220;
		HouseAdPos ad = Obj("HouseAd").AddComponent<HouseAdPos>();
		// The position is in fractions of the screen, as GUITexture.screenRect reads positions;
		// 0.5, 0.5 is the screen centre.
		ad.transform.position = new Vector3(0.5f, 0.5f, 0);
		ad.transform.localScale = new Vector3(0, 0, 1);
		ad.TexLD = new Texture2D(256, 64) { name = "house_ad_ld" };
		ad.TexHD = new Texture2D(512, 128) { name = "house_ad_hd" };
		Text("ScreenSize").gameObject.AddComponent<DisplayScreenRes>();
		Tex("HDBadge").gameObject.AddComponent<CheckHD>();
		Fill();
	}

	static void SelectMenu()
	{
		slot = 0;
		GameObject cam = Obj("Main Camera");
		cam.AddComponent<Camera>();
		// The select controller sits on the camera object itself, unlike the main menu, where the
		// controller has its own Menu object.
		SelectMenuController select = cam.AddComponent<SelectMenuController>();
		select.LockLevel = true;
		// Each row of three stars uses the menu variant of the star clip, which runs for 0.5 s.
		select.StarsBasic = Row("StarsBasic", 3, ("rankStar_anim1_menu", 0.5f));
		select.StarsJunk = Row("StarsJunk", 3, ("rankStar_anim1_menu", 0.5f));
		select.StarsInverse = Row("StarsInverse", 3, ("rankStar_anim1_menu", 0.5f));
		// Each lock hint has two clips. The first, hint_lock, becomes its default clip.
		select.lockGUI.HintLockStart = Anim(Tex("lockGUI.HintLockStart"), ("hint_lock", 1f), ("hint_lock_clicked", 1f));
		select.lockGUI.HintLockJunk = Anim(Tex("lockGUI.HintLockJunk"), ("hint_lock", 1f), ("hint_lock_clicked", 1f));
		select.lockGUI.HintLockInverse = Anim(Tex("lockGUI.HintLockInverse"), ("hint_lock", 1f), ("hint_lock_clicked", 1f));
		Music("menu_music", 120f);

		ShowStatistics stats = Obj("Statistics").AddComponent<ShowStatistics>();
		AdminStatsPos panel = Tex("StatsPanel", 300, 120).gameObject.AddComponent<AdminStatsPos>();
		// Overwrites the grid cell Tex gave the panel, so the panel starts at the origin with its
		// own size.
		panel.guiTexture.pixelInset = new Rect(0, 0, 300, 120);
		panel.widthOffset = 200;
		panel.hightOffset = 300;
		panel.zSortOrder = 2;
		panel.CaptionHeightFix = 10;
		panel.time.widths = 110;
		panel.time.line1Heigth = 90;
		panel.time.line2Heigth = 65;
		panel.time.line3Heigth = 40;
		// Each time text is one GUIText held by both the stats panel and the statistics script, so
		// both scripts write to the same element and Fill skips both fields.
		panel.time.JunkGold = stats.statisticsOut.JunkTimeGold = Text("JunkTimeGold");
		panel.time.JunkSilver = stats.statisticsOut.JunkTimeSilver = Text("JunkTimeSilver");
		panel.time.JunkBronze = stats.statisticsOut.JunkTimeBronze = Text("JunkTimeBronze");
		panel.time.OverrunGold = stats.statisticsOut.OverrunTimeGold = Text("OverrunTimeGold");
		panel.time.OverrunSilver = stats.statisticsOut.OverrunTimeSilver = Text("OverrunTimeSilver");
		panel.time.OverrunBronze = stats.statisticsOut.OverrunTimeBronze = Text("OverrunTimeBronze");
		Fill();
	}

	static void Help()
	{
		slot = 0;
		HelpController help = Obj("Help").AddComponent<HelpController>();
		// 4 and 6 textures are made, named BaseHelp0 to BaseHelp3 and HudHelp0 to HudHelp5.
		help.BaseHelp = Row("BaseHelp", 4, ("help_alpha_in", 0.5f));
		help.HudHelp = Row("HudHelp", 6, ("help_alpha_in", 0.5f));
		Fill();
	}

	static void Track(int id)
	{
		slot = 0;
		// Circuit tracks get three checkpoint zones and lap-dependent overrun groups; every other
		// track type gets a single finish zone.
		bool cycle = LevelProps.Stats[id - 1].trackTyp == LevelInfo.TrackTyp.Cycle;

		// The car: the player's object, tagged Player, with the physics package's parts.
		GameObject player = Obj("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(0, 0.5f, 0);
		player.AddComponent<Rigidbody>().mass = 1200;
		player.AddComponent<Collider>();
		player.AddComponent<AxisCarController>();
		player.AddComponent<Drivetrain>();
		player.AddComponent<CarDynamics>();
		player.AddComponent<Arcader>();
		// The host's hit command collides its target with this collider, found by the name
		// Chassis. Its layer is one of the two that Register keeps out of contact with layer 11.
		GameObject chassis = Obj("Chassis", player);
		chassis.AddComponent<Collider>();
		chassis.layer = LayerMask.NameToLayer("chassie");
		AeroGuardianceSystem ags = player.AddComponent<AeroGuardianceSystem>();
		ags.angularDragStage1 = 1;
		ags.angularDragStage2 = 3;
		ags.angularDragStage3 = 6;
		ags.wheelFrontLeft = Obj("WheelFL", player);
		ags.wheelFrontRight = Obj("WheelFR", player);
		ags.wheelRearLeft = Obj("WheelRL", player);
		ags.wheelRearRight = Obj("WheelRR", player);
		// Each of the four wheel objects gets a Wheel component, whose onGroundDown the host can
		// set with its set command.
		foreach (GameObject wheel in new[] { ags.wheelFrontLeft, ags.wheelFrontRight, ags.wheelRearLeft, ags.wheelRearRight }) wheel.AddComponent<Wheel>();
		ags.Shadow = Obj("Shadow", player);
		player.AddComponent<AerodynamicResistance>();
		LigthsController lights = player.AddComponent<LigthsController>();
		lights.BrakeFlareA = Obj("BrakeFlareA", player);
		lights.BrakeFlareB = Obj("BrakeFlareB", player);
		lights.ReverseFlareA = Obj("ReverseFlareA", player);

		LevelController level = player.AddComponent<LevelController>();
		level.TrackID = id;
		level.PlayerCar = player;
		if (cycle)
		{
			level.circuit.checkpointFinish = Obj("CheckpointFinish");
			level.circuit.checkpointA = Obj("CheckpointA");
			level.circuit.checkpointB = Obj("CheckpointB");
			foreach (GameObject zone in new[] { level.circuit.checkpointFinish, level.circuit.checkpointA, level.circuit.checkpointB }) zone.AddComponent<CheckpointZone>();
		}
		else
		{
			level.FinishZone = Obj("Finish");
			level.FinishZone.AddComponent<TriggerZone_Finish>();
		}
		// The nine active-star textures are built by hand because each needs the rankStar_anim1
		// clip. The rest of successMenu, such as Base and its buttons, is left for Fill.
		level.successMenu.BasicStarActive1 = Anim(Tex("successMenu.BasicStarActive1"), ("rankStar_anim1", 0.5f));
		level.successMenu.BasicStarActive2 = Anim(Tex("successMenu.BasicStarActive2"), ("rankStar_anim1", 0.5f));
		level.successMenu.BasicStarActive3 = Anim(Tex("successMenu.BasicStarActive3"), ("rankStar_anim1", 0.5f));
		level.successMenu.JunkStarActive1 = Anim(Tex("successMenu.JunkStarActive1"), ("rankStar_anim1", 0.5f));
		level.successMenu.JunkStarActive2 = Anim(Tex("successMenu.JunkStarActive2"), ("rankStar_anim1", 0.5f));
		level.successMenu.JunkStarActive3 = Anim(Tex("successMenu.JunkStarActive3"), ("rankStar_anim1", 0.5f));
		level.successMenu.InverseStarActive1 = Anim(Tex("successMenu.InverseStarActive1"), ("rankStar_anim1", 0.5f));
		level.successMenu.InverseStarActive2 = Anim(Tex("successMenu.InverseStarActive2"), ("rankStar_anim1", 0.5f));
		level.successMenu.InverseStarActive3 = Anim(Tex("successMenu.InverseStarActive3"), ("rankStar_anim1", 0.5f));
		level.successMenu.AutorOverlay = Anim(Tex("successMenu.AutorOverlay"), ("autor_overlay", 1f));

		// The HUD, hidden while a dialog is up; the dialogs sit in the lower half of the screen.
		level.CallPauseDialog.texture = Tex("CallPauseDialog");
		level.CallRestart.texture = Tex("CallRestart");
		GUIText speed = Text("Speedometer");
		speed.gameObject.AddComponent<DisplayCurrentKmH>().CarObject = player;
		GUITexture steerLeft = Tex("SteerLeft"), steerRight = Tex("SteerRight");
		HudInterfacePos left = steerLeft.gameObject.AddComponent<HudInterfacePos>();
		left.calcPosFrom = HudInterfacePos.CalcPosFrom.BottomLeft;
		left.isOppositeOnAccelerometer = true;
		HudInterfacePos right = steerRight.gameObject.AddComponent<HudInterfacePos>();
		right.calcPosFrom = HudInterfacePos.CalcPosFrom.BottomRight;
		right.HideOnAccelerometer = true;
		// Both steering buttons share the same size table: 80, 100, 160 and 200 pixels square for
		// the four modes.
		foreach (HudInterfacePos pos in new[] { left, right })
		{
			pos.powerOfTwoSize = new HudInterfacePos.PotSizes { basic = 128, basicTab = 174, HD = 256, HDTab = 342 };
			pos.position.basicMode.width = pos.position.basicMode.heigth = 80;
			pos.position.basicTabMode.width = pos.position.basicTabMode.heigth = 100;
			pos.position.hdMode.width = pos.position.hdMode.heigth = 160;
			pos.position.hdTabMode.width = pos.position.hdTabMode.heigth = 200;
		}
		// The list includes the two HUD button textures, the speedometer and both steering
		// textures.
		level.HideOnDialog = new[] { level.CallPauseDialog.texture.gameObject, level.CallRestart.texture.gameObject, speed.gameObject, steerLeft.gameObject, steerRight.gameObject };
		level.TimeField = Text("TimeField");
		HudTextPos time = level.TimeField.gameObject.AddComponent<HudTextPos>();
		time.calcPosFrom = HudTextPos.CalcPosFrom.TopCenter;
		time.position.basicMode.width = -40;
		time.position.basicMode.heigth = 20;
		time.position.hdMode.width = -80;
		time.position.hdMode.heigth = 40;
		time.HDFont = new Font { name = "hud_font_hd" };
		// Pause dialog layout: the base sits 90 pixels down at z 0. The two buttons sit 110 pixels
		// down and 70 pixels left or right of centre at z 1, one step above the base.
		Dialog(level.pauseMenu.Base = Tex("pauseMenu.Base", 300, 160), null, 0, 90, 0);
		Dialog(level.pauseMenu.ButtonResume = Tex("pauseMenu.ButtonResume", 100, 40), level.pauseMenu.ButtonResumeCaption = Text("pauseMenu.ButtonResumeCaption"), -70, 110, 1);
		Dialog(level.pauseMenu.ButtonExit = Tex("pauseMenu.ButtonExit", 100, 40), level.pauseMenu.ButtonExitCaption = Text("pauseMenu.ButtonExitCaption"), 70, 110, 1);

		// The host's break command destroys the target's HingeJoint, so break JunkLink removes
		// this joint.
		GameObject junkLink = Obj("JunkLink");
		junkLink.AddComponent<Rigidbody>();
		junkLink.AddComponent<HingeJoint>();
		level.JunkmodeObjectGroup = new[] { junkLink, Obj("Junk") };
		JunkModeController junk = player.AddComponent<JunkModeController>();
		junk.PlayerCar = player;
		junk.JunkLink = junkLink;
		player.AddComponent<SaveStatistics>();

		// Overrun groups: a manager each, a trigger group of pieces; on circuits the second comes at lap 1.
		level.OverrunGroup = Obj("OverrunGroup");
		// Two overrun groups. On a circuit, ActiveAtLap is 0 for the first and 1 for the second;
		// on other tracks both are 0.
		for (int i = 1; i <= 2; i++)
		{
			OverrunManager manager = Obj("Overrun" + i, level.OverrunGroup).AddComponent<OverrunManager>();
			manager.ActiveAtLap = cycle ? i - 1 : 0;
			manager.OverrunGroup = Obj("Toilet" + i, manager.gameObject);
			// The group's collider is a trigger, so the car's enter and exit reach it through the
			// host's trigger commands rather than as a collision.
			manager.OverrunGroup.AddComponent<Collider>().isTrigger = true;
			OverrunController overrun = manager.OverrunGroup.AddComponent<OverrunController>();
			overrun.GroupManager = manager.gameObject;
			overrun.TimeInSec = 2;
			overrun.OverrunObjectGroup = new GameObject[3];
			for (int p = 0; p < 3; p++)
			{
				overrun.OverrunObjectGroup[p] = Obj("Toilet" + i + "Piece" + p, manager.OverrunGroup);
				// The pieces do not fall; a Rigidbody here moves only when a force changes its
				// velocity.
				overrun.OverrunObjectGroup[p].AddComponent<Rigidbody>().useGravity = false;
			}
		}
		level.OverrunOutput = new[] { Text("OverrunValue").gameObject, Text("OverrunTitle").gameObject };

		// Race sounds: fail, success, star, tick, bonus.
		LevelAudioController audio = player.AddComponent<LevelAudioController>();
		audio.DestroyOnMute = Obj("LevelAudio");
		string[] cues = { "fail", "success", "star", "tick", "bonus" };
		// One entry per cue, tagged with the cue's name. Index 1, success, gets a 1.2 s clip; the
		// other four get 0.4 s. All are at volume 0.8, and the cue objects are children of
		// LevelAudio.
		audio.menuAudio = new LevelAudioController.MenuAudioSources[cues.Length];
		for (int i = 0; i < cues.Length; i++)
			audio.menuAudio[i] = new LevelAudioController.MenuAudioSources { Tag = cues[i], Source = Sound(Obj(cues[i], audio.DestroyOnMute), cues[i], i == 1 ? 1.2f : 0.4f), Volume = 0.8f };
		GameObject music = Obj("Music");
		// Not looping and not set to play on awake, so the race music starts only when a script
		// plays it.
		Sound(music, "race_music", 90f);
		music.AddComponent<MusicController>();

		for (int i = 1; i <= 10; i++)
		{
			GameObject cone = Obj("Cone" + i);
			// Ten cones spaced 2 units apart along x, from 2 to 20, at z 20.
			cone.transform.position = new Vector3(i * 2, 0, 20);
			cone.AddComponent<Rigidbody>().mass = 2;
			cone.AddComponent<Collider>();
			TrafficConeController c = cone.AddComponent<TrafficConeController>();
			// i % 2 and i / 2 % 2 run through every pair of 0 and 1 every four cones: cone 1 gets
			// (1, 0), 2 gets (0, 1), 3 gets (1, 1), 4 gets (0, 0), then the pattern repeats from
			// cone 5.
			c.terminationMode = (TrafficConeController.TerminationMode)(i % 2);
			c.measuredBy = (TrafficConeController.MeasuredBy)(i / 2 % 2);
			c.TimeInSec = 3;
		}

		GameObject ghost = Obj("Ghost");
		GhostController ghostController = ghost.AddComponent<GhostController>();
		// Ghost clips carry the track id in their names, such as ghost_body_3 on TrackID_3, and
		// each runs 30 s.
		ghostController.BodyClip = Clip("ghost_body_" + id, 30f);
		ghostController.WheelsFrontLeftClip = Clip("ghost_wheel_fl_" + id, 30f);
		ghostController.WheelsFrontRightClip = Clip("ghost_wheel_fr_" + id, 30f);
		ghostController.WheelsBackLeftClip = Clip("ghost_wheel_bl_" + id, 30f);
		ghostController.WheelsBackRightClip = Clip("ghost_wheel_br_" + id, 30f);
		ghostController.GhostMaterial = new Material { name = "ghost" };
		ghostController.trail = Obj("GhostTrail", ghost).AddComponent<TrailRenderer>();
		// Five child parts, each with an empty Animation and a car_paint material on its renderer.
		foreach (string part in new[] { "ghost_body", "ghost_wheel_front_left", "ghost_wheel_front_right", "ghost_wheel_back_left", "ghost_wheel_back_right" })
		{
			GameObject go = Obj(part, ghost);
			go.AddComponent<Animation>();
			go.AddComponent<Renderer>().material = new Material { name = "car_paint" };
		}

		GrowingBarrier barrier = Obj("Barrier").AddComponent<GrowingBarrier>();
		barrier.Element = Obj("BarrierElement", barrier.gameObject).transform;
		barrier.StartOffsetTime = 0.5f;
		// The barrier waits and travels for 1 s in each of its four phases, after a 0.5 s start
		// offset.
		barrier.WaitAtStartTime = barrier.TravelStartToEndTime = barrier.WaitAtEndTime = barrier.TravelEndToStartTime = 1f;
		WiperController wiper = Obj("Wiper").AddComponent<WiperController>();
		wiper.Element = Obj("WiperArm", wiper.gameObject).transform;
		wiper.Element.localPosition = new Vector3(-4, 0, 0);
		wiper.WaitAtStartTime = wiper.WaitAtEndTime = 0.5f;
		wiper.TravelStartToEndTime = wiper.TravelEndToStartTime = 2f;
		WiperDualController dual = Obj("WiperDual").AddComponent<WiperDualController>();
		dual.ElementA = Obj("WiperDualA", dual.gameObject).transform;
		dual.ElementA.localPosition = new Vector3(-4, 0, 0);
		dual.ElementB = Obj("WiperDualB", dual.gameObject).transform;
		dual.ElementB.localPosition = new Vector3(4, 0, 0);
		dual.StartOffsetTimeB = 0.5f;
		// Both dual wiper arms travel for 1.5 s each way and wait 1 s at each end; arm B starts
		// 0.5 s later.
		dual.TravelStartToEndTimeA = dual.TravelEndToStartTimeA = dual.TravelStartToEndTimeB = dual.TravelEndToStartTimeB = 1.5f;
		dual.WaitAtEndTimeA = dual.WaitAtStartTimeA = dual.WaitAtEndTimeB = dual.WaitAtStartTimeB = 1f;
		PendulumController pendulum = Obj("Pendulum").AddComponent<PendulumController>();
		pendulum.Pendulum = Obj("PendulumArm", pendulum.gameObject);
		pendulum.PendelAnim = Clip("pendulum_swing", 3f);
		pendulum.PendelAnim.wrapMode = WrapMode.Loop;
		pendulum.PendelSpeed = 1.5f;

		GameObject cam = Obj("Main Camera");
		cam.AddComponent<Camera>();
		CameraController chase = cam.AddComponent<CameraController>();
		chase.PlayerCar = player.transform;
		chase.Switchable = true;
		chase.camSettings = new CameraController.CamSettings[3];
		for (int i = 0; i < 3; i++)
			chase.camSettings[i] = new CameraController.CamSettings { target = player.transform, distance = 5f + i * 2, height = 3f - i };
		Obj("ResetCar").AddComponent<ResetCarMobile>().carTransform = player;
		// Fill must come before the next lines: the failed and success menus' Base and button
		// fields are still null until Fill creates them, and Dialog reads each element's texture.
		Fill();
		foreach (GUITexture t in new[] { level.failedMenu.Base, level.successMenu.Base }) Dialog(t, null, 0, 90, 0);
		Dialog(level.failedMenu.ButtonRestart, level.failedMenu.ButtonRestartCaption, -70, 110, 1);
		Dialog(level.failedMenu.ButtonExit, level.failedMenu.ButtonExitCaption, 70, 110, 1);
		Dialog(level.successMenu.ButtonRestart, level.successMenu.ButtonRestartCaption, -70, 110, 1);
		Dialog(level.successMenu.ButtonExit, level.successMenu.ButtonExitCaption, 70, 110, 1);
	}

	/// <summary>A dialog element centred on the screen by HudGuiPos, moved right and down by the offsets.</summary>
	static void Dialog(GUITexture element, GUIText caption, int right, int down, int z)
	{
		// Worked example: pauseMenu.ButtonExit is 100 by 40, so its HD texture is 200 by 80, named
		// pauseMenu.ButtonExit_hd. A Fill-made 40 by 40 element gets an 80 by 80 HD texture.
		HudGuiPos pos = element.gameObject.AddComponent<HudGuiPos>();
		pos.HDTexture = new Texture2D(element.texture.width * 2, element.texture.height * 2) { name = element.name + "_hd" };
		pos.position.basicMode.widthAdd = right;
		pos.position.basicMode.heigthSub = down;
		// The HD offsets are twice the basic ones: a basic offset of 70 right and 110 down becomes
		// 140 and 220.
		pos.position.hdMode.widthAdd = right * 2;
		pos.position.hdMode.heigthSub = down * 2;
		pos.zSortOrder = z;
		// With a null caption, as for the dialog bases, HasCaption is false and Caption stays
		// null.
		pos.HasCaption = caption != null;
		pos.Caption = caption;
	}
}
