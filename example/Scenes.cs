// The game's two scenes, "Splash" and "Action", built in code from the scripts' own classes: what
// the scene files hold (objects, inspector values, references, button clicks, animator tables,
// prefabs, placeholder art and sound). No game rule lives here: what the game decides, src/ decides.
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes in code. The builders create objects with Go, attach components, fill
/// their fields directly or through Set, and wire button listeners. The static prefab fields are
/// filled partway through BuildAction and then read by MotherShipPrefab. Because these fields are
/// static and outlive a load, building a mothership before they are assigned would pick up the
/// previous load's prefabs.
/// </summary>
public static class Scenes
{
	/// <summary>Lets Loop.LoadScene build "Splash" and "Action" by name.</summary>
	public static void Install()
	{
		// Loop.LoadScene runs this delegate with the scene's name. A name other than "Splash" or
		// "Action" is logged and builds nothing. Calling Install again replaces the delegate
		// rather than adding a second one.
		Loop.sceneBuilder = name =>
		{
			if (name == "Splash") BuildSplash();
			else if (name == "Action") BuildAction();
			else Loop.log("no scene named " + name);
		};
	}

	// Animator tables: "state" | "state=seconds>next" | "trigger:>to" (from any) | "trigger:from>to".
	const string Idle = "idle; destroy:>destroyed";
	/// <summary>
	/// Traced: the open trigger fires only from closed, leading to opening, which turns into open
	/// after 0.5 s. Close works only from open, leading to closing and back to closed after 0.5 s.
	/// Destroy leads to destroyed from any state.
	/// </summary>
	const string Docked = "closed; open:closed>opening; opening=0.5>open; close:open>closing; closing=0.5>closed; destroy:>destroyed";
	/// <summary>
	/// Zoomin and zoomout fire from any state. The zooming state settles in zoomed after 0.5 s, and
	/// zoomingout settles back in idle after 0.5 s, so a zoom can be reversed midway.
	/// </summary>
	const string Zoom = "idle; zoomin:>zooming; zooming=0.5>zoomed; zoomout:>zoomingout; zoomingout=0.5>idle";
	/// <summary>
	/// Two untimed states with triggers from any state, so fadein while already visible just
	/// re-enters visible.
	/// </summary>
	const string Fade = "hidden; fadein:>visible; fadeout:>hidden";
	/// <summary>
	/// The idle trigger leads from any state, extended included, back to idle, which is how an
	/// extended line retracts.
	/// </summary>
	const string Extend = "idle; extend:>extended; idle:>idle";

	// This load's prefabs that the mothership parts share.
	static GameObject cannonShot, missileShot, enemyFighter, magnatorRing;
	/// <summary>
	/// Only the component is kept. Each mothership's Shield receives it as its shieldRipple.
	/// </summary>
	static ShieldRipple shieldRipple;

	/// <summary>
	/// The splash animator leaves "splash" after 4 s for "New State". SplashLoader gets the canvas
	/// scaler from this scene.
	/// </summary>
	static void BuildSplash()
	{
		Go("EventSystem").AddComponent<EventSystem>();
		CanvasScaler scaler = Go("SplashCanvas").AddComponent<CanvasScaler>();
		GameObject splash = Go("Splash");
		Anim(splash, "splash=4>New State");
		splash.AddComponent<SplashLoader>().canvasScaler = scaler;
		Txt("SplashTitle", splash, "splash");
	}

	/// <summary>
	/// Build order matters here. The prefab statics are assigned before the thirty MotherShipPrefab
	/// calls, and the pause panel is created before the manual, which comes before the menu. Panel
	/// locals start as null and are captured by button lambdas. The lambdas read those locals only
	/// when clicked, after the panels below have been assigned.
	/// </summary>
	static void BuildAction()
	{
		Go("EventSystem").AddComponent<EventSystem>();
		Go("GameController").AddComponent<GameController>();
		LevelController level = Go("LevelController").AddComponent<LevelController>();
		// This scene MotherShip is a separate object from the thirty per-level prefabs built
		// further down.
		level.motherShip = Go("MotherShip").AddComponent<MotherShip>();

		StatsTracker tracker = Go("StatsTracker").AddComponent<StatsTracker>();
		// Each entry is "title|description" with exactly one bar, so Split('|') always gives two
		// parts. Entries ending in a bar get an empty description.
		string[] awardTexts = {"target practice|destroy 15 targets in one run", "engine breaker|destroy 2 engines in one run",
			"award three|", "award four|", "award five|", "award six|", "campaign won|win the last mission: new game+ opens",
			"award eight|", "coffee break|spend a minute in the pause panel", "award ten|"};
		for (int i = 1; i <= 10; i++)
		{
			// Awards are children of the tracker, and Set stores Award1 to Award10 in the
			// tracker's public fields award1 to award10.
			Award award = Go("Award" + i, tracker.gameObject).AddComponent<Award>();
			string[] text = awardTexts[i - 1].Split('|');
			award.title = text[0];
			award.description = text[1];
			// Odd numbers get "round" and even ones "star": Award1 is round, Award2 is star.
			award.awardType = i % 2 == 1 ? "round" : "star";
			award.awardImage = new Sprite { name = "award" + i };
			Set(tracker, "award" + i, award);
		}

		// All three tracks loop, so Host.Show lists any of them that is playing under "music".
		MusicController music = Go("MusicController").AddComponent<MusicController>();
		music.mixTrack = Sound("MixTrack", music.gameObject, true);
		music.bossTrack = Sound("BossTrack", music.gameObject, true);
		music.winTrack = Sound("WinTrack", music.gameObject, true);

		// The camera starts 3 units up.
		Go("Main Camera", null, true, 0, 3).AddComponent<CameraFollower>();

		// Prefabs: shots, bombs, explosions, sounds, numbers, fighters, rings and ripples.
		GameObject missileBoom = Boom("MissileExplosion", "explosion2", 1f);
		// A null explosion makes a CannonShot, while the missile gets a SpriteRenderer and a
		// MissileShot that holds the explosion prefab.
		cannonShot = Shot("CannonShot", null);
		missileShot = Shot("MissileShot", missileBoom);
		// The ring is tagged, given a trigger circle of radius 0.6, and moves from charging to
		// magnator_ring_charged after 1.5 s.
		magnatorRing = Go("MagnatorRing", null, true, 0, 0, "MagnatorRing");
		magnatorRing.AddComponent<Rigidbody2D>();
		Circle(magnatorRing, 0.6f);
		Anim(magnatorRing, "charging=1.5>magnator_ring_charged");
		magnatorRing.AddComponent<MagnatorRing>();
		Loop.Prefab(magnatorRing);
		GameObject ripple = Go("ShieldRipple");
		ripple.AddComponent<Rigidbody2D>();
		Anim(ripple, "shine=0.5>shine_finished");
		shieldRipple = ripple.AddComponent<ShieldRipple>();
		Loop.Prefab(ripple);
		// The fighter prefab fires the shared cannon shot from a muzzle half a unit below it and
		// is worth 30. It launches for 1 s, and its explode trigger works from any state.
		enemyFighter = Go("EnemyFighter", null, true, 0, 0, "EnemyFighter");
		enemyFighter.AddComponent<Rigidbody2D>();
		enemyFighter.AddComponent<SpriteRenderer>();
		EdgeCollider2D edge = enemyFighter.AddComponent<EdgeCollider2D>();
		edge.size = new Vector2(0.8f, 0.8f);
		edge.isTrigger = true;
		Anim(enemyFighter, "launching=1>launch_completed; explode:>exploding; exploding=0.5>explosion_completed");
		EnemyFighter fighterScript = enemyFighter.AddComponent<EnemyFighter>();
		fighterScript.cannonShot = cannonShot;
		fighterScript.muzzle = Go("FighterMuzzle", enemyFighter, true, 0, -0.5f);
		fighterScript.scoreValue = 30;
		Loop.Prefab(enemyFighter);

		// The FloatingNumber parent carries the script and the Number child carries the animator.
		// The whole parent becomes the prefab, and Sprites gives the script placeholder sprites
		// for any unset Sprite field.
		GameObject numbers = Go("FloatingNumber");
		level.floatingNumbers = numbers.AddComponent<FloatingNumbers>();
		Sprites(level.floatingNumbers);
		GameObject number = Go("Number", numbers);
		number.AddComponent<SpriteRenderer>();
		// Starts in sprite_alpha. The float trigger plays floating for 1 s, which then rests in
		// sprite_no_alpha.
		Anim(number, "sprite_alpha; float:>floating; floating=1>sprite_no_alpha");
		Loop.Prefab(numbers);
		level.explosion1 = Boom("Explosion1", "explosion1", 1f);
		level.explosion3 = Boom("Explosion3", "explosion3", 1.5f);
		level.explosion5 = Boom("Explosion5", "explosion5", 1f);
		level.xplosionSfx = SoundPrefab("XplosionSfx");
		level.xplosionSfx2 = SoundPrefab("XplosionSfx2");
		// Index i-1 holds level i, so motherShips[0] is level 1 and motherShips[29] is level 30.
		level.motherShips = new GameObject[30];
		for (int i = 1; i <= 30; i++)
			level.motherShips[i - 1] = Loop.Prefab(MotherShipPrefab(i));

		// The ship, its shots and bombs, and the debris it flies through.
		GameObject ship = Go("Player", null, true, 0, 0, "Player");
		// The ship's collider is a 0.8 by 0.8 trigger, like every Box.
		Box(ship, 0.8f, 0.8f);
		// Warp and shimmer start only from flying. Warp ends in warped after 1 s, and shimmer
		// returns to flying after 0.5 s. Reset goes from any state back to flying, including
		// explosion_finished.
		Anim(ship, "flying; explode:>explosion; explosion=1>explosion_finished; warp:flying>warp; warp=1>warped; reset:>flying; shimmer:flying>shimmer; shimmer=0.5>flying");
		Player player = level.player = ship.AddComponent<Player>();
		player.reticle = Go("Reticle", ship);
		player.gunMuzzle1 = Go("GunMuzzle1", ship, true, -0.3f, 0.5f);
		player.gunMuzzle2 = Go("GunMuzzle2", ship, true, 0.3f, 0.5f);
		// The rear shield starts inactive, 0.6 below the ship, with its own tagged 1.2 by 0.3
		// trigger.
		player.rearShield = Go("RearShield", ship, false, 0, -0.6f, "RearShield");
		Box(player.rearShield, 1.2f, 0.3f);
		// All three upgrade objects start inactive. The laser upgrade's fire trigger flashes
		// firing for 0.1 s.
		player.upgradeLasers = Go("UpgradeLasers", ship, false);
		Anim(player.upgradeLasers, "idle; fire:>firing; firing=0.1>idle");
		player.upgradeThrusters = Go("UpgradeThrusters", ship, false);
		Anim(player.upgradeThrusters, "idle");
		player.upgradeBombGenerator = Go("UpgradeBombGenerator", ship, false);
		// The two bolt prefabs differ only in name and tag, and Laser uses the same string for
		// both.
		player.laserBolt = Laser("LaserBolt");
		player.laserBolt2 = Laser("PiercingLaserBolt");
		GameObject bomb = Go("LightningBomb");
		bomb.AddComponent<Rigidbody2D>();
		Circle(bomb, 1f);
		// Explode and bigexplode fire only from flying, so a bomb that is already exploding
		// ignores a second trigger. Both end in explosion_finished, after 0.6 s and 0.8 s
		// respectively.
		Anim(bomb, "flying; explode:flying>explosion; explosion=0.6>explosion_finished; bigexplode:flying>bigexplosion; bigexplosion=0.8>explosion_finished");
		LightningBomb bombScript = bomb.AddComponent<LightningBomb>();
		// Both sounds are child objects, and the explosion sound starts inactive.
		bombScript.launch_sfx = Sound("LaunchSfx", bomb).gameObject;
		bombScript.explode_sfx = Sound("ExplodeSfx", bomb).gameObject;
		bombScript.explode_sfx.SetActive(false);
		// The player keeps whatever Loop.Prefab returns for the bomb, not the bomb object built
		// here.
		player.lightningBomb = Loop.Prefab(bomb);

		GameObject debris = Go("Debris");
		// DebrisManagerH on the root gets the player. The drifting child DebrisV moves at speed 1
		// and holds the DebrisField.
		debris.AddComponent<DebrisManagerH>().player = player;
		GameObject debrisV = Go("DebrisV", debris);
		Anim(debrisV, "drift");
		debrisV.AddComponent<DebrisManagerV>().speed = 1f;
		Go("DebrisField", debrisV).AddComponent<DebrisField>();

		// Menu: splash, intro, buttons. (The manual panel comes first: its menu button has its name.
		// The pause panel comes before it: on Escape its Update must still see the manual open.)
		GameObject pauseGo = Go("PausePanel", null, false);
		// Created but left empty here. HelpPanel and its pages are added further down, once the
		// menu button that opens it exists.
		GameObject manual = Go("PilotManual", null, false);
		GameObject menuGo = Go("Menu");
		MenuManager menu = menuGo.AddComponent<MenuManager>();
		GameObject mainPanel = menu.mainMenuPanel = Go("MainMenuPanel", menuGo, false);
		// The intro plays for 6 s before menu_background. The menu trigger jumps there at once,
		// from any state.
		Anim(mainPanel, "intro=6>menu_background; menu:>menu_background");
		menu.textBoxesAnimator = Anim(Go("TextBoxes", mainPanel), "intro; menu:>menu");
		menu.splash = Go("MenuSplash", menuGo, false);
		Txt("MenuSplashTitle", menu.splash, "splash");
		// The version text starts empty, and Host.Show skips empty texts until VersionText fills
		// it.
		Txt("Version", mainPanel).gameObject.AddComponent<VersionText>();
		GameObject buttons = menu.buttons = Go("MenuButtons", mainPanel);

		// These stay null until their panels are built below. The lambdas on the menu buttons
		// capture the variables themselves, not their current null values.
		SolarMapManager solar = null;
		StatsPanel statsPanel = null;
		AwardsPanel awardsPanel = null;
		InGameSettingsPanel options = null;
		HelpPanel help = null;
		EraseDataPanel erase = null;
		menu.newGameButton = OnBtn<StartGameButton>("NewGame", buttons, b => b.StartGame).gameObject;
		// A second StartGameButton on the same click method. Only the newGamePlusButton flag tells
		// it apart.
		StartGameButton plus = OnBtn<StartGameButton>("NewGamePlus", buttons, b => b.StartGame);
		plus.newGamePlusButton = true;
		menu.newGamePlusButton = plus.gameObject;
		SelectLevelButton levelSelect = OnBtn<SelectLevelButton>("LevelSelect", buttons, b => b.LevelSelectPanel);
		// A second listener, added after LevelSelectPanel, also opens the solar map.
		levelSelect.GetComponent<Button>().onClick.AddListener(() => solar.Open());
		menu.levelSelectButton = levelSelect.gameObject;
		// Each lambda dereferences its panel only when clicked. A click before BuildAction returns
		// would find null.
		menu.statsButton = Btn("Stats", buttons, () => statsPanel.OpenPanel()).gameObject;
		menu.awardButton = Btn("Awards", buttons, () => awardsPanel.OpenPanel()).gameObject;
		GameObject optionsButton = Btn("Options", buttons, () => options.Open()).gameObject;
		GameObject manualButton = Btn("PilotManual", buttons, () => help.Open()).gameObject;
		GameObject eraseButton = Btn("EraseData", buttons, () => erase.Open()).gameObject;
		OnBtn<QuitGameButton>("Quit", buttons, b => b.QuitGame);
		OnBtn<WebLinkButton>("WebLink", buttons, b => b.OnClick).buttonURL = "https://example.com/";
		// Mute and unmute each hold the other's object so that either one can swap them.
		MuteButton mute = OnBtn<MuteButton>("Mute", buttons, b => b.Mute);
		UnMuteButton unmute = OnBtn<UnMuteButton>("UnMute", buttons, b => b.UnMute);
		mute.unmuteBtn = unmute.gameObject;
		unmute.muteBtn = mute.gameObject;

		// Commander: background, portrait, one speech per mission, upgrade popups.
		GameObject commanderGo = Go("Commander");
		// Both scripts share the Commander object. Every upgrade popup button calls SelectUpgrade
		// on this one UpgradeButtons.
		CommanderController commander = commanderGo.AddComponent<CommanderController>();
		UpgradeButtons upgrades = commanderGo.AddComponent<UpgradeButtons>();
		commander.cmdrBackground = Anim(Go("CommanderBackground", commanderGo, false), Fade);
		commander.commander = Go("CommanderPortrait", commanderGo, false);
		// One speech per mission, Speech1 to Speech30, stored in cmdrSpeech1 to cmdrSpeech30. Each
		// speaks for 3 s, and cancel ends it from any state.
		for (int i = 1; i <= 30; i++)
		{
			GameObject speech = Go("Speech" + i, commanderGo, false);
			Anim(speech, "speaking=3>speech_finished; cancel:>speech_finished");
			speech.AddComponent<Text>().text = "briefing for mission " + i;
			Set(commander, "cmdrSpeech" + i, speech);
		}
		// Makes an inactive popup with one button per choice, named by the choice string, which is
		// also what SelectUpgrade receives. Each foreach iteration has its own choice variable, so
		// "7laser" and "7speed" stay distinct.
		Func<string, string[], GameObject> popup = (name, choices) =>
		{
			GameObject go = Go(name, commanderGo, false);
			foreach (string choice in choices)
				Btn(choice, go, () => upgrades.SelectUpgrade(choice));
			return go;
		};
		commander.cmdrUpgrade7 = popup("Upgrade7", new[] {"7laser", "7speed"});
		commander.cmdrUpgrade13 = popup("Upgrade13", new[] {"13size", "13range"});
		commander.cmdrUpgrade19 = popup("Upgrade19", new[] {"19defense", "19rear"});
		commander.upgrade25Engine = popup("Upgrade25Engine", new[] {"25accel", "25cruise"});
		commander.upgrade25Laser = popup("Upgrade25Laser", new[] {"25pierce", "25range"});

		// Solar map: sector maps with their wave buttons, level buttons, new game+ toggle.
		GameObject solarGo = Go("SolarMap", null, false);
		// The map object is reached three ways: as the level select panel, as menu.solarMap, and
		// through the solar local that earlier lambdas read.
		solar = solarGo.AddComponent<SolarMapManager>();
		levelSelect.levelSelectPanel = solarGo;
		menu.solarMap = solar;
		solar.commander = commander;
		// The mask starts closed, and open and close switch it from any state.
		solarGo.AddComponent<UIMaskOpener>().maskAnimator = Anim(Go("SolarMask", solarGo), "closed; open:>open; close:>closed");
		UIZoomOpener solarZoom = solarGo.AddComponent<UIZoomOpener>();
		// The overview never zooms out of sight: SolarMapManager.Close hides it.
		solarZoom.zoomAnimator = Anim(Go("SolarZoom", solarGo), "zoomed; zoomout:>zoomingout; zoomingout=0.5>zoomed");
		solarZoom.uiFrame = Go("SolarFrame", solarGo);
		solarZoom.backgroundAnimator = Anim(Go("SolarBackground", solarGo), Fade);
		solar.regularMap = Go("RegularMap", solarGo);
		// Five sector maps, each with its own zoom, frame, background and six wave buttons.
		for (int s = 1; s <= 5; s++)
		{
			GameObject map = Go("Sector" + s + "Map", solar.regularMap, false);
			SectorMapManager sector = map.AddComponent<SectorMapManager>();
			sector.commander = commander;
			UIZoomOpener zoom = map.AddComponent<UIZoomOpener>();
			zoom.zoomAnimator = Anim(Go("Sector" + s + "Zoom", map), Zoom);
			zoom.uiFrame = Go("Sector" + s + "Frame", map, false);
			Txt("Sector" + s + "Title", zoom.uiFrame, "sector " + s);
			zoom.backgroundAnimator = Anim(Go("Sector" + s + "Background", map), Fade);
			for (int w = 1; w <= 6; w++)
			{
				// Wave buttons start hidden (the sector map shows the mission's); a mission's wave button
				// must not hide itself: its LevelSelectButtons is disabled.
				LevelSelectButtons wave = OnBtn<LevelSelectButtons>("S" + s + "Wave" + w, map, b => b.StartSelectedLevel);
				// Wave w of sector s is level (s-1)*6+w, so S2Wave3 is level 9 and S5Wave6 is
				// level 30.
				wave.buttonLevel = (s - 1) * 6 + w;
				wave.enabled = false;
				wave.gameObject.SetActive(false);
				// Each wave's tag has two lines that extend. MapIndicatorMouseover on the button
				// holds the tag, which is what Host's hover command reaches through OnMouseOver.
				GameObject tagGo = Go("S" + s + "Wave" + w + "Tag", wave.gameObject);
				MapIndicatorTag tag = tagGo.AddComponent<MapIndicatorTag>();
				tag.textLine = Anim(Go("TextLine", tagGo), Extend);
				tag.infoLine = Anim(Go("InfoLine", tagGo), Extend);
				wave.gameObject.AddComponent<MapIndicatorMouseover>().mapTag = tag;
				// These fill the sector's public fields wave1Button to wave6Button and wave1Info
				// to wave6Info.
				Set(sector, "wave" + w + "Button", wave.GetComponent<Button>());
				Set(sector, "wave" + w + "Info", tag);
			}
			// Sector maps go to sector1 to sector5.
			Set(solar, "sector" + s, sector);
		}
		// The level buttons Level1 to Level30 use the same LevelSelectButtons and numbering as the
		// wave buttons but stay enabled and active. They are grouped five ways, each group
		// starting in "in".
		GameObject levelButtons = solar.sectorButtons = Go("LevelButtons", solarGo);
		SectorButtonAnimating[] groups = new SectorButtonAnimating[5];
		for (int s = 1; s <= 5; s++)
		{
			GameObject group = Go("Sector" + s + "Levels", levelButtons);
			Anim(group, "in; moveout:>out; movein:>in");
			groups[s - 1] = group.AddComponent<SectorButtonAnimating>();
			for (int w = 1; w <= 6; w++)
				OnBtn<LevelSelectButtons>("Level" + ((s - 1) * 6 + w), group, b => b.StartSelectedLevel).buttonLevel = (s - 1) * 6 + w;
		}
		// shown is declared inside the loop, so each Sector button keeps its own group. Clicking
		// Sector3 moves group 3 in and the other four out.
		for (int s = 1; s <= 5; s++)
		{
			SectorButtonAnimating shown = groups[s - 1];
			Btn("Sector" + s, levelButtons, () => { foreach (SectorButtonAnimating g in groups) { if (g == shown) g.MoveIn(); else g.MoveOut(); } });
		}
		levelButtons.AddComponent<MapButtonReopener>();
		// The map's close button also selects itself on start.
		solar.closeButton = Btn("MapClose", solarGo, () => solar.Close()).gameObject;
		solar.closeButton.AddComponent<ButtonSelectOnStart>();
		GameObject plusGo = Go("NewGamePlusToggle", solarGo);
		MapNewGameModeButton plusMode = plusGo.AddComponent<MapNewGameModeButton>();
		// The toggle button calls TogglePlus. The Toggle on its child is only stored as
		// toggleCheck.
		plusMode.toggleButton = Btn("NGPlusToggle", plusGo, () => plusMode.TogglePlus());
		plusMode.toggleCheck = Go("NGPlusCheck", plusMode.toggleButton.gameObject).AddComponent<Toggle>();
		OnBtn<MaxButton>("UnlockAll", solarGo, b => b.Click);

		// Menu panels: options, stats, awards, pilot manual, erase data.
		GameObject optionsGo = Go("OptionsPanel", null, false);
		options = optionsGo.AddComponent<InGameSettingsPanel>();
		// Both volume sliders run from 0 to 1, start at 1 and are not whole numbers. Their
		// listeners ignore v and call UpdateVolume.
		options.masterVolSlider = Sld("MasterVolume", optionsGo, 0, 1, 1, false, v => options.UpdateVolume());
		options.musicVolSlider = Sld("MusicVolume", optionsGo, 0, 1, 1, false, v => options.UpdateVolume());
		options.optionsButton = optionsButton;
		// This button gets two listeners, AcceptOptions and then Resume, and holds a resolution
		// slider from 1 to 7 starting at 3 with no listener of its own.
		AcceptOptionsButton accept = OnBtn<AcceptOptionsButton>("AcceptOptions", optionsGo, b => b.AcceptOptions);
		accept.resSlider = Sld("WindowedRes", optionsGo, 1, 7, 3, true, null);
		accept.GetComponent<Button>().onClick.AddListener(() => options.Resume());
		options.defaultButton = accept.gameObject;
		SoundOnButton soundOn = OnBtn<SoundOnButton>("SoundOn", optionsGo, b => b.SoundOn);
		SoundOffButton soundOff = OnBtn<SoundOffButton>("SoundOff", optionsGo, b => b.SoundOff);
		// Each sound button gets a ButtonSelect whose new default is the other button, so pressing
		// SoundOn points the default at SoundOff and the other way round.
		OnBtn<ButtonSelect>(soundOn.GetComponent<Button>(), b => b.GoSelect).newDefaultButton = soundOff.gameObject;
		OnBtn<ButtonSelect>(soundOff.GetComponent<Button>(), b => b.GoSelect).newDefaultButton = soundOn.gameObject;

		GameObject statsGo = Go("StatsPanel", null, false);
		statsPanel = statsGo.AddComponent<StatsPanel>();
		statsPanel.menuStatsButton = menu.statsButton;
		statsPanel.scrollBar = Go("StatsScroll", statsGo);
		statsPanel.contentBox = Go("StatsContent", statsPanel.scrollBar);
		// The stat row is built in the scene, given its label and score texts, then turned into a
		// prefab for the panel.
		StatItem statItem = statsPanel.statItem = Go("StatItem").AddComponent<StatItem>();
		statItem.labelText = Txt("StatLabel", statItem.gameObject);
		statItem.scoreText = Txt("StatScore", statItem.gameObject);
		Loop.Prefab(statItem.gameObject);
		Btn("StatsClose", statsGo, () => statsPanel.ClosePanel());

		GameObject awardsGo = Go("AwardsPanel", null, false);
		awardsPanel = awardsGo.AddComponent<AwardsPanel>();
		awardsPanel.menuAwardsButton = menu.awardButton;
		// The scroll view has a 300 by 200 RectTransform and a ScrollRect, which Host.Show prints
		// as "scroll AwardsScroll". The scroller spaces items with padding 10 and spacing 5.
		GameObject scroll = Go("AwardsScroll", awardsGo);
		scroll.AddComponent<RectTransform>().sizeDelta = new Vector2(300, 200);
		scroll.AddComponent<ScrollRect>();
		awardsPanel.scrollRect = scroll.AddComponent<ScrollRectScroller>();
		awardsPanel.scrollRect.padding = 10;
		awardsPanel.scrollRect.spacing = 5;
		awardsPanel.contentBox = Go("AwardsContent", scroll);
		awardsPanel.detailAwardImage = Img("AwardDetailImage", awardsGo);
		awardsPanel.detailAwardTitle = Txt("AwardTitle", awardsGo);
		awardsPanel.detailAwardDesc = Txt("AwardDesc", awardsGo);
		// Each award item is a 300 by 60 button with a label, an icon and two shine objects, the
		// second inactive, and it becomes the panel's prefab.
		GameObject itemGo = Go("AwardItem");
		itemGo.AddComponent<RectTransform>().sizeDelta = new Vector2(300, 60);
		itemGo.AddComponent<Button>();
		AwardPanelItem item = awardsPanel.awardItem = itemGo.AddComponent<AwardPanelItem>();
		item.labelText = Txt("AwardLabel", itemGo);
		item.awardImage = Img("AwardIcon", itemGo);
		item.shineImage1 = Go("Shine1", itemGo);
		item.shineImage2 = Go("Shine2", itemGo, false);
		Loop.Prefab(itemGo);
		Btn("AwardsClose", awardsGo, () => awardsPanel.ClosePanel());

		// HelpPanel goes on the PilotManual object created before the menu. Its help button is the
		// menu's PilotManual button.
		help = manual.AddComponent<HelpPanel>();
		help.helpButton = manualButton;
		help.closeButton = Btn("ManualClose", manual, () => help.Close()).gameObject;
		// Index 0 is the contents page and indexes 1 to 6 are the manual pages. Each page starts
		// inactive, closes on Escape, and is stored in page1 to page6.
		GameObject[] pages = new GameObject[7];
		pages[0] = help.tocPage = Go("Contents", manual);
		for (int n = 1; n <= 6; n++)
		{
			pages[n] = Go("ManualPage" + n, manual, false);
			pages[n].AddComponent<CloseOnEscape>();
			Txt("ManualText" + n, pages[n], "pilot manual page " + n);
			Set(help, "page" + n, pages[n]);
		}
		// Arriving on a page forward selects its Next button, backward its Prev button.
		Action[] focusNext = {help.ActivateCloseButton, help.ActivatePg1Next, help.ActivatePg2Next, help.ActivatePg3Next, help.ActivatePg4Next, help.ActivatePg5Next, help.ActivateCloseButton};
		// focusNext[k] runs when arriving on page k going forward, and focusPrev[k] when arriving
		// on page k going back. Both index 0 and index 6 select the close button.
		Action[] focusPrev = {help.ActivateCloseButton, help.ActivatePg1Prev, help.ActivatePg2Prev, help.ActivatePg3Prev, help.ActivatePg4Prev, help.ActivatePg5Prev};
		// The new page is activated before focus runs, so the button it selects is already active.
		Action<int, int, Action> turn = (from, to, focus) => { pages[from].SetActive(false); pages[to].SetActive(true); focus(); };
		for (int n = 1; n <= 6; n++)
		{
			// A for loop shares one n across iterations, so each lambda needs its own copy in
			// page.
			int page = n;
			// Contents buttons Page1 to Page6 jump straight to their page. Page3, for example,
			// runs ActivatePg3Next.
			GameObject entry = Btn("Page" + n, pages[0], () => turn(0, page, focusNext[page])).gameObject;
			if (n == 5) help.upgradeLabel = entry;
			if (n == 6) help.radarButton = entry;
			// Prev on page 1 goes back to the contents page and selects the close button. Traced
			// for page 3: it turns to page 2 and runs ActivatePg2Prev.
			GameObject prev = Btn("Pg" + n + "Prev", pages[n], () => turn(page, page - 1, focusPrev[page - 1])).gameObject;
			// Pages 1 to 5 also get a Next button and their pgNPrevButton and pgNNextButton
			// fields. Page 6 has only an unstored Prev button.
			if (n <= 5)
			{
				Set(help, "pg" + n + "PrevButton", prev);
				Set(help, "pg" + n + "NextButton", Btn("Pg" + n + "Next", pages[n], () => turn(page, page + 1, focusNext[page + 1])).gameObject);
			}
		}
		// Each icon becomes a text on manual page 2. "iconTurret" gives an object named IconTurret
		// with the text "turret", and "iconShieldedSensor" gives "shieldedsensor". The icon string
		// itself is the HelpPanel field set.
		string[] icons = {"iconTurret", "iconToughCannon", "iconToughTurret", "iconShieldGen", "iconDockedTurret", "iconFighterBay", "iconMagnator", "iconShieldedSensor"};
		foreach (string icon in icons)
		{
			string name = char.ToUpper(icon[0]) + icon.Substring(1);
			Set(help, icon, Txt(name, pages[2], name.Substring(4).ToLower()).gameObject);
		}

		GameObject eraseGo = Go("EraseDataPanel", null, false);
		erase = eraseGo.AddComponent<EraseDataPanel>();
		// The erase panel's settingsCancelButton is the menu's EraseData button.
		erase.settingsCancelButton = eraseButton;
		Txt("EraseQuestion", eraseGo, "erase all saved data?");
		erase.eraseCancelButton = Btn("EraseCancel", eraseGo, () => erase.Cancel()).gameObject;
		OnBtn<EraseDataButton>("EraseConfirm", eraseGo, b => b.Clear);

		// Pause panel.
		InGameSettingsPanel pause = level.ingameSettings = pauseGo.AddComponent<InGameSettingsPanel>();
		// The pause copy of InGameSettingsPanel tracks paused time and knows the manual object,
		// unlike the options copy.
		pause.trackPausedTime = true;
		pause.pilotManual = manual;
		pause.masterVolSlider = Sld("PauseMasterVolume", pauseGo, 0, 1, 1, false, v => pause.UpdateVolume());
		pause.musicVolSlider = Sld("PauseMusicVolume", pauseGo, 0, 1, 1, false, v => pause.UpdateVolume());
		// The resolution slider runs from 1 to 7 in whole steps, starts at 3, and calls
		// SliderUpdate on every change.
		pause.resSlider = Sld("ResSlider", pauseGo, 1, 7, 3, true, v => pause.SliderUpdate());
		pause.resText = Txt("ResText", pauseGo);
		// Each fullscreen button disables itself and enables the other, then calls SliderUpdate.
		// Host.Show marks the disabled one "(not interactable)". The lambdas read both fields at
		// click time, after both have been assigned.
		pause.fsOnButton = Btn("FullscreenOn", pauseGo, () => { pause.fsOnButton.interactable = false; pause.fsOffButton.interactable = true; pause.SliderUpdate(); });
		pause.fsOffButton = Btn("FullscreenOff", pauseGo, () => { pause.fsOffButton.interactable = false; pause.fsOnButton.interactable = true; pause.SliderUpdate(); });
		Btn("AcceptSettings", pauseGo, () => pause.AcceptOptions());
		// Resume is both the default button and the button holding the settings panel.
		ResumeGameButton resume = OnBtn<ResumeGameButton>("Resume", pauseGo, b => b.Resume);
		resume.settingsPanel = pause;
		pause.defaultButton = resume.gameObject;
		OnBtn<QuitToMenuButton>("QuitToMenu", pauseGo, b => b.Click);
		Btn("PauseManual", pauseGo, () => help.Open());

		// HUD.
		GameObject uiGo = Go("UI");
		// The HUD's canvas scaler and any unset Sprite fields on UIManager are filled here.
		UIManager ui = level.uiManager = uiGo.AddComponent<UIManager>();
		ui.gameCanvasScaler = Go("GameCanvas", uiGo).AddComponent<CanvasScaler>();
		Sprites(ui);
		ui.ingameGUI = Go("IngameGUI", uiGo, false);
		ui.targetText1 = Txt("Targets1", ui.ingameGUI);
		OnBtn<BombButton>("Bomb", ui.ingameGUI, b => b.Bomb);
		// The movement grid goes on the "Grid" layer. Host's touch command with phase Began clicks
		// this button by name.
		OnBtn<MovementGrid>("MovementGrid", ui.ingameGUI, b => b.EnterGrid).gameObject.layer = LayerMask.NameToLayer("Grid");
		ui.throttleBar = Go("ThrottleBar", uiGo, false);
		ui.throttleSlider = Sld("Throttle", ui.throttleBar, 0, 1, 0, false, null);
		// The pause button starts inactive.
		ui.pauseBtn = OnBtn<PauseButton>("Pause", uiGo, b => b.Pause).gameObject;
		ui.pauseBtn.SetActive(false);
		ui.xadarPanel = Go("XadarPanel", ui.ingameGUI, false);
		ui.targetText2 = Txt("Targets2", ui.xadarPanel);
		// Two sets of side panels, with fields named like rightPanel1Wave, rightPanel2Score,
		// rightPanel1fighter6 (lower-case f) and tvScreen2.
		for (int p = 1; p <= 2; p++)
		{
			GameObject right = Go("RightPanel" + p, uiGo, false);
			GameObject left = Go("LeftPanel" + p, uiGo, false);
			Set(ui, "rightPanel" + p, right);
			Set(ui, "leftPanel" + p, left);
			foreach (string info in new[] {"Wave", "Time", "Targets", "Score"})
				Set(ui, "rightPanel" + p + info, Txt("RP" + p + info, right));
			for (int f = 1; f <= 6; f++)
				Set(ui, "rightPanel" + p + "fighter" + f, Img("RP" + p + "Fighter" + f, right));
			Set(ui, "tvScreen" + p, Anim(Go("TVScreen" + p, left), "closed; open:>open; close:>closed"));
		}
		GameObject announcer = Go("AwardAnnouncer", uiGo);
		// The open trigger plays announce for 3 s before returning to idle. The two award images
		// have their own 3 s open animators.
		ui.awardAnnouncer = Anim(announcer, "idle; open:>announce; announce=3>idle");
		ui.awardImage1 = Img("AwardImage1", announcer);
		// The announcement shows its texts while it plays.
		ui.awardName = ClipSwitch.Add(Txt("AwardName", announcer), "announce", 0, true);
		// Like the name, the description text is enabled only while the announcer is in announce.
		ui.awardDescription = ClipSwitch.Add(Txt("AwardDescription", announcer), "announce", 0, true);
		ui.awardImage2 = Img("AwardImage2", announcer);
		ui.awardImage2Anim = Anim(ui.awardImage2.gameObject, "idle; open:>open; open=3>idle");
		ui.awardImage3 = Img("AwardImage3", announcer);
		ui.awardImage3Anim = Anim(ui.awardImage3.gameObject, "idle; open:>open; open=3>idle");

		// Launch, tally and game over panels.
		GameObject launchGo = Go("LaunchPanel", null, false);
		// Starts open. Close works only from open and reaches closed after 1 s.
		Anim(launchGo, "open; close:open>closing; closing=1>closed");
		LaunchPanel launch = level.launchPanel = launchGo.AddComponent<LaunchPanel>();
		// Clicking Launch calls the panel's ClosePanel.
		launch.launchButton = Btn("Launch", launchGo, () => launch.ClosePanel()).gameObject;
		launch.fightersNumber = Txt("Fighters", launchGo);
		launch.targetsRemainText = Txt("TargetsRemain", launchGo);
		launch.timeRemainText = Txt("TimeRemain", launchGo);
		launch.waveText = Txt("Wave", launchGo);

		GameObject tallyGo = Go("LevelEndPanel", null, false);
		LevelEndPanel tally = level.levelEndPanel = tallyGo.AddComponent<LevelEndPanel>();
		// Each row name gives object names and field names. "prevScore" makes PrevScoreLabel and
		// PrevScoreValue, stored in prevScoreLabel and prevScoreText.
		foreach (string row in new[] {"prevScore", "levelScore", "distance", "shotsFired", "bombsFired", "fighters", "current"})
		{
			string name = char.ToUpper(row[0]) + row.Substring(1);
			Set(tally, row + "Label", Txt(name + "Label", tallyGo));
			Set(tally, row + "Text", Txt(name + "Value", tallyGo));
		}
		// The low score note starts inactive, with its text already set.
		tally.lowScoreText = Txt("LowScore", tallyGo, "low score: not every fighter is rebuilt").gameObject;
		tally.lowScoreText.SetActive(false);
		// NextMission calls LevelController.NextLevel directly.
		tally.launchButton = Btn("NextMission", tallyGo, () => level.NextLevel()).gameObject;
		tally.fightersCount = Go("FightersCount", tallyGo).AddComponent<FightersCount>();
		tally.fightersCount.fighters = new GameObject[6];
		// Six inactive texts, FightersIcon1 to FightersIcon6, reading "1 fighters rebuilt" through
		// "6 fighters rebuilt".
		for (int f = 1; f <= 6; f++)
			tally.fightersCount.fighters[f - 1] = Txt("FightersIcon" + f, tally.fightersCount.gameObject, f + " fighters rebuilt", false).gameObject;

		GameObject overGo = Go("GameOverPanel", null, false);
		// Lose and win fire only from idle. Each plays for 2 s before its _done state, and reset
		// returns to idle from anywhere.
		Anim(overGo, "idle; reset:>idle; lose:idle>gameoverpanel_lose; gameoverpanel_lose=2>gameoverpanel_lose_done; win:idle>gameoverpanel_win; gameoverpanel_win=2>gameoverpanel_win_done");
		GameOverPanel over = level.gameOverPanel = overGo.AddComponent<GameOverPanel>();
		MainMenuButton toMenu = overGo.AddComponent<MainMenuButton>();
		// Each menu button comes on once its own ending has played.
		over.winMenuButton = ClipSwitch.Add(Btn("WinMenu", overGo, toMenu.MainMenu), "gameoverpanel_win_done", 0, true).gameObject;
		// The lose button starts disabled and is on only while the animator is in
		// gameoverpanel_lose_done, just as the win button is for its own done state.
		over.loseMenuButton = ClipSwitch.Add(Btn("LoseMenu", overGo, toMenu.MainMenu), "gameoverpanel_lose_done", 0, true).gameObject;
		// The fire and firework prefabs each carry a Text, so Host.Show prints "fire" or
		// "firework" for their active copies.
		GameObject fire = Go("Housefire");
		fire.AddComponent<Image>();
		fire.AddComponent<Text>().text = "fire";
		Anim(fire, "burning");
		fire.AddComponent<Housefire>();
		Loop.Prefab(fire);
		GameObject firework = Go("Firework");
		firework.AddComponent<Image>();
		firework.AddComponent<Text>().text = "firework";
		Anim(firework, "burst=1>explosion_finished");
		firework.AddComponent<Firework>();
		Loop.Prefab(firework);
		for (int i = 1; i <= 3; i++)
		{
			// Houses sit at x -150, 0 and 150 ((i-2)*150) and y -200, each with a cheering
			// spectator 40 below. The house bounds cover x -40 to 40 and y 0 to 60.
			GameObject houseGo = Go("House" + i, overGo, true, (i - 2) * 150, -200);
			GameOverHouse house = houseGo.AddComponent<GameOverHouse>();
			house.housefire = fire;
			house.firework = firework;
			house.minX = -40; house.maxX = 40; house.minY = 0; house.maxY = 60;
			GameObject spectator = Go("Spectator" + i, houseGo, true, 0, -40);
			Anim(spectator, "cheer");
			spectator.AddComponent<Spectator>();
		}

		// Debug panel, closed by its mask and opened again by the Debug button.
		GameObject debugGo = Go("DebugPanel");
		// The Testing buttons call its methods directly.
		Testing testing = debugGo.AddComponent<Testing>();
		Btn("DebugWin", debugGo, testing.Win);
		Btn("GodMode", debugGo, testing.GodMode);
		Btn("MaxLives", debugGo, testing.MaxLives);
		Btn("FullscreenToggle", debugGo, testing.FullscreenToggle);
		UIMaskOpenerWithClose debugMask = debugGo.AddComponent<UIMaskOpenerWithClose>();
		// Starts open. The open trigger works from any state, while close works only from open and
		// reaches closed after 0.5 s.
		debugMask.maskAnimator = Anim(debugGo, "open; open:>open; close:open>closing; closing=0.5>closed");
		Btn("DebugClose", debugGo, debugMask.Close);
		// The Debug button sits at the root, so it stays reachable while the panel is inactive. It
		// reactivates the panel before opening the mask.
		Btn("Debug", null, () => { debugGo.SetActive(true); debugMask.Open(); });
	}

	/// <summary>
	/// One level's mothership: each kind of part once, the boss on each sector's sixth wave (two
	/// death cannons on level 30) and the level-end trigger at shipDistance.
	/// </summary>
	static GameObject MotherShipPrefab(int level)
	{
		// The ship is 60 units plus its level, so level 1 is 61 long and level 30 is 90 long. The
		// LevelEnd trigger sits at that distance.
		int length = 60 + level;
		GameObject ship = Go("MotherShip" + level);
		ship.AddComponent<MotherShip>().shipDistance = length;

		// Parts are placed by local x across the ship and y along it, with their score values. The
		// values passed here are the same for every level.
		Part<EnemyObject>(ship, "Cannon1", "Cannon", 0, 8, 10);
		Part<EnemyObject>(ship, "Sensor1", "Sensor", 0, 10, 15);
		Part<EnemyObject>(ship, "Cannon2", "Cannon", -1.5f, 12, 10);
		Part<EnemyObject>(ship, "Sensor2", "Sensor", 1.5f, 12, 15);
		Part<EnemyBombableObject>(ship, "FuelTank", "FuelTank", 0, 14, 25);
		Part<EnemyBombableObject>(ship, "ToughCannon", "ToughCannon", -2.5f, 16, 40);
		Turret<SingleTurret>(ship, "Turret", "Turret", 2.5f, 16, 30, 2f, cannonShot);
		Turret<SingleTurret>(ship, "ToughTurret", "ToughTurret", 2.5f, 19, 50, 1.5f, cannonShot);
		Turret<SingleTurret>(ship, "MissileTurret", "Turret", -2.5f, 19, 35, 4f, missileShot);
		Turret<DockedTurret>(ship, "DockedTurret", "DockedTurret", 1.5f, 22, 40, 2f, cannonShot, Docked);
		Turret<DockedFighterBay>(ship, "FighterBay", "FighterBay", -1.5f, 22, 60, 2f, cannonShot, Docked).fighter = enemyFighter;
		Part<Magnator>(ship, "Magnator", "Magnator", 2.5f, 26, 50).mag_ring = magnatorRing;

		// The mine is tagged "explosion4" and has a drag of 2.
		GameObject mine = Go("MonkeyMine", ship, true, -2.5f, 29, "explosion4");
		mine.AddComponent<Rigidbody2D>().drag = 2f;
		Circle(mine, 0.4f);
		// Blink fires only from idle, then blinking and exploding each take 0.5 s before
		// explosion_finished.
		Anim(mine, "idle; blink:idle>blinking; blinking=0.5>exploding; exploding=0.5>explosion_finished");
		mine.AddComponent<MonkeyMine>();

		// The shield blocks until its generators are shot; the destroyed clip switches its collider off.
		GameObject shield = Go("Shield", ship, true, 0, 33, "Shield");
		// The shield box is 2.4 wide and 1 deep at y 33.
		Box(shield, 2.4f, 1f);
		Anim(shield, Idle);
		shield.AddComponent<Shield>().shieldRipple = shieldRipple;
		// With onInState false, the collider starts enabled and is turned off only while the
		// shield's animator is in destroyed.
		ClipSwitch.Add(shield.GetComponent<BoxCollider2D>(), "destroyed", 0, false);
		// The generators are children of the shield, so y -1.2 puts them at about 31.8 along the
		// ship.
		Part<ShieldGenerator>(shield, "ShieldGenerator1", "ShieldGenerator", -1.8f, -1.2f, 20);
		Part<ShieldGenerator>(shield, "ShieldGenerator2", "ShieldGenerator", 1.8f, -1.2f, 20);
		Part<EnemyObject>(ship, "Sensor3", "Sensor", 0, 34.2f, 15);

		Box(Go("Blockade", ship, true, 1.5f, 38, "Blockade"), 1f, 0.5f);
		// Boss waves carry no engines: the death cannons' power sources are theirs.
		bool boss = level % 6 == 0;
		// level % 6 == 0 picks levels 6, 12, 18, 24 and 30. Only the other levels get the two
		// engines.
		if (!boss)
		{
			// Both engines get an AudioSource. The shielded engine's own shield box is tagged
			// "Shield" and shimmers for 0.5 s.
			Part<Engine>(ship, "Engine", "Engine", 0, 41, 100).gameObject.AddComponent<AudioSource>();
			EngineWithShield shieldedEngine = Part<EngineWithShield>(ship, "ShieldedEngine", "EngineWithShield", -2, 45, 100);
			shieldedEngine.gameObject.AddComponent<AudioSource>();
			shieldedEngine.shield = Go("EngineShield", shieldedEngine.gameObject, true, 0, 0, "Shield");
			Box(shieldedEngine.shield, 1.4f, 1.4f);
			Anim(shieldedEngine.shield, "up; shimmer:>shimmer; shimmer=0.5>up");
			// The exhaust ports are children of the shielded engine, 1.3 below it.
			Part<EngineExhaustPort>(shieldedEngine.gameObject, "ExhaustPort1", "ExhaustPort", -0.6f, -1.3f, 35);
			Part<EngineExhaustPort>(shieldedEngine.gameObject, "ExhaustPort2", "ExhaustPort", 0.6f, -1.3f, 35);
		}
		// The shield drops only from shielded, spins after 0.5 s, and destroy works from any
		// state.
		Part<ShieldedSpinner>(ship, "ShieldedSensor", "SensorWithShield", 2, 48, 60,
			"shielded; shielddown:shielded>shield_dropping; shield_dropping=0.5>circle_spinner; destroy:>destroyed");
		GameObject piece = Go("FighterPiece", ship, true, 3, 8, "FighterPiece");
		PolygonCollider2D polygon = piece.AddComponent<PolygonCollider2D>();
		polygon.size = new Vector2(0.6f, 0.6f);
		polygon.isTrigger = true;
		piece.AddComponent<FighterPiece>();

		// All three mount turrets start inactive, weighted 40, 30 and 30, which sum to 100.
		GameObject mountGo = Go("RandomMount", ship, true, -2, 52);
		mountGo.AddComponent<SpriteRenderer>();
		RandomMount mount = mountGo.AddComponent<RandomMount>();
		mount.mountChances = new[] {40, 30, 30};
		mount.turrets = new[] {
			Turret<SingleTurret>(mountGo, "MountTurret", "Turret", 0, 0, 30, 2f, cannonShot).gameObject,
			Turret<SingleTurret>(mountGo, "MountToughTurret", "ToughTurret", 0, 0, 50, 1.5f, cannonShot).gameObject,
			Turret<SingleTurret>(mountGo, "MountMissileTurret", "Turret", 0, 0, 35, 4f, missileShot).gameObject};
		foreach (GameObject turret in mount.turrets)
			turret.SetActive(false);

		// Guard turrets well before the death cannons, so that the pan and the opening (about 15 s)
		// end while the ship still flies below the cannons.
		if (boss)
		{
			// The death cannon manager sits 6 units before the level end: at y 60 on level 6 and y
			// 84 on level 30.
			GameObject bossGo = Go("DeathCannonManager", ship, true, 0, length - 6);
			DeathCannonManager manager = bossGo.AddComponent<DeathCannonManager>();
			// Level 30 gets two cannons. Every other boss level gets one.
			int cannons = level == 30 ? 2 : 1;
			manager.deathCannons = new DeathCannon[cannons];
			for (int i = 0; i < cannons; i++)
			{
				// A single cannon sits at x 0. Two cannons sit at x -1.5 and 1.5.
				GameObject cannon = Go("DeathCannon" + (i + 1), bossGo, true, cannons == 1 ? 0 : 3 * i - 1.5f, 0);
				// Two layers on one Animator: layer 0 opens the cannon or cuts its power, and
				// layer 1 runs the charge and fire cycle.
				Anim(cannon, "deathcannon_closed; open:deathcannon_closed>deathcannon_opening; deathcannon_opening=1>deathcannon_open; no_power:>deathcannon_off");
				Anim(cannon, "idle; charge:idle>deathcannon_charge; deathcannon_charge=1.5>deathcannon_fire; deathcannon_fire=1>idle", 1);
				manager.deathCannons[i] = cannon.AddComponent<DeathCannon>();
				// The power generators are numbered across cannons: the first cannon's are
				// CannonPower1 and CannonPower2, the second's CannonPower3 and CannonPower4.
				Part<DeathCannonPower>(cannon, "CannonPower" + (2 * i + 1), "PowerGenerator", -1, 0, 75);
				Part<DeathCannonPower>(cannon, "CannonPower" + (2 * i + 2), "PowerGenerator", 1, 0, 75);
				// The fire clip's beam, three fire distances long, down from the cannon.
				GameObject beam = Go("DeathBeam", cannon, true, 0, 0, "DeathBeam");
				// The beam box is 1 wide and 24 long, shifted down 12, so it reaches from the
				// cannon to 24 below it. It is enabled only while layer 1 is in deathcannon_fire.
				ClipSwitch.Add(Box(beam, 1f, 24f), "deathcannon_fire", 1, true).offset = new Vector2(0, -12f);
			}
			// Guard turrets sit at x -3 and 3, 34 below the manager: at y 26 on level 6.
			for (int i = 0; i < 2; i++)
				Turret<SingleTurret>(bossGo, "GuardTurret" + (i + 1), "Turret", 6 * i - 3, -34, 30, 2f, cannonShot)
					.gameObject.AddComponent<DeathCannonTurret>().parentCannons = new[] {manager};
		}

		// A 30-wide trigger across the ship's full length.
		Box(Go("LevelEnd", ship, true, 0, length, "LevelEnd"), 30f, 1f);
		return ship;
	}

	/// <summary>
	/// Every part is tagged, gets a 0.8 by 0.8 trigger box and an animator (by default Idle, whose
	/// destroy trigger works from any state), and keeps its score on the component.
	/// </summary>
	static T Part<T>(GameObject parent, string name, string tag, float x, float y, int score, string anim = Idle) where T : EnemyObject
	{
		GameObject go = Go(name, parent, true, x, y, tag);
		Box(go, 0.8f, 0.8f);
		Anim(go, anim);
		T part = go.AddComponent<T>();
		part.scoreValue = score;
		return part;
	}

	/// <summary>
	/// A turret is a Part with a shot prefab, a fire rate and a muzzle child 0.5 below it.
	/// </summary>
	static T Turret<T>(GameObject parent, string name, string tag, float x, float y, int score, float rate, GameObject shot, string anim = Idle) where T : SingleTurret
	{
		T turret = Part<T>(parent, name, tag, x, y, score, anim);
		turret.cannonShot = shot;
		turret.cannonMuzzle = Go("Muzzle", turret.gameObject, true, 0, -0.5f);
		turret.turretFireRate = rate;
		return turret;
	}

	/// <summary>
	/// Tagged "EnemyShot" with a 0.2 by 0.4 trigger. Fade works only from fly.
	/// </summary>
	static GameObject Shot(string name, GameObject explosion)
	{
		GameObject go = Go(name, null, true, 0, 0, "EnemyShot");
		go.AddComponent<AudioSource>();
		go.AddComponent<Rigidbody2D>();
		Box(go, 0.2f, 0.4f);
		Anim(go, "fly; fade:fly>fading");
		if (explosion == null)
			go.AddComponent<CannonShot>();
		else
		{
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<MissileShot>().explosion = explosion;
		}
		return Loop.Prefab(go);
	}

	/// <summary>
	/// The name and the tag are the same string.
	/// </summary>
	static GameObject Laser(string tag)
	{
		GameObject go = Go(tag, null, true, 0, 0, tag);
		go.AddComponent<Rigidbody2D>();
		Box(go, 0.1f, 0.4f);
		Anim(go, "fly; fade:fly>fading");
		go.AddComponent<LaserBolt>();
		return Loop.Prefab(go);
	}

	/// <summary>
	/// An explosion is only a tagged trigger circle turned into a prefab.
	/// </summary>
	static GameObject Boom(string name, string tag, float radius)
	{
		GameObject go = Go(name, null, true, 0, 0, tag);
		Circle(go, radius);
		return Loop.Prefab(go);
	}

	/// <summary>
	/// A one-shot sound object whose DelayDestroy removes it after 2 s.
	/// </summary>
	static GameObject SoundPrefab(string name)
	{
		GameObject go = Go(name);
		go.AddComponent<AudioSource>();
		go.AddComponent<DelayDestroy>().killDelay = 2f;
		return Loop.Prefab(go);
	}

	// Small builders.

	static GameObject Go(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, string tag = null)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so x and y are relative to the parent.
		// Deactivation comes last.
		if (parent != null)
			go.transform.SetParent(parent.transform);
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null)
			go.tag = tag;
		if (!active)
			go.SetActive(false);
		return go;
	}

	static Button Btn(string name, GameObject parent, Action click)
	{
		Button button = Go(name, parent).AddComponent<Button>();
		// A null click leaves the button with no listener, so OnBtn can add the script's method
		// itself.
		if (click != null)
			button.onClick.AddListener(click);
		return button;
	}

	/// <summary>A button whose click calls a method of the script T on the same object.</summary>
	static T OnBtn<T>(string name, GameObject parent, Func<T, Action> method) where T : Component
	{
		// The button is created without a listener, and the other overload adds the script method.
		return OnBtn(Btn(name, parent, null), method);
	}

	static T OnBtn<T>(Button button, Func<T, Action> method) where T : Component
	{
		T script = button.gameObject.AddComponent<T>();
		// method(script) is evaluated once here, so the listener is bound to this script instance.
		button.onClick.AddListener(method(script));
		return script;
	}

	static Text Txt(string name, GameObject parent, string text = "", bool active = true)
	{
		// The text defaults to empty, which Host.Show skips. Passing active false starts the
		// object inactive.
		Text t = Go(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Img(string name, GameObject parent)
	{
		Image image = Go(name, parent).AddComponent<Image>();
		// Each image gets a fresh placeholder sprite named after its object.
		image.sprite = new Sprite { name = name };
		return image;
	}

	static Slider Sld(string name, GameObject parent, float min, float max, float value, bool whole, Action<float> changed)
	{
		Slider slider = Go(name, parent).AddComponent<Slider>();
		slider.wholeNumbers = whole;
		slider.minValue = min;
		slider.maxValue = max;
		slider.value = value;
		// The listener is added after the value is set, so building the slider does not call
		// changed.
		if (changed != null)
			slider.onValueChanged.AddListener(changed);
		return slider;
	}

	static AudioSource Sound(string name, GameObject parent, bool loop = false)
	{
		AudioSource source = Go(name, parent).AddComponent<AudioSource>();
		// Only the music tracks pass loop true, and Host.Show counts only looping, playing
		// sources.
		source.loop = loop;
		return source;
	}

	static BoxCollider2D Box(GameObject go, float w, float h)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		// Every box is a trigger.
		box.isTrigger = true;
		return box;
	}

	static void Circle(GameObject go, float radius)
	{
		CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
		circle.radius = radius;
		// Every circle is also a trigger.
		circle.isTrigger = true;
	}

	/// <summary>
	/// Adds a layer to the object's Animator from a table: states in order (the first is the
	/// default), "state=seconds>next" for timed states, "trigger:>to" and "trigger:from>to".
	/// </summary>
	static Animator Anim(GameObject go, string table, int layer = 0)
	{
		// Reuses an existing Animator, so a second call with another layer, as on the death
		// cannon, adds to the same one.
		Animator animator = go.GetComponent<Animator>();
		if (animator == null)
			animator = go.AddComponent<Animator>();
		List<string> declared = new List<string>();
		List<string> named = new List<string>();
		List<string[]> transitions = new List<string[]>();
		foreach (string raw in table.Split(';'))
		{
			string entry = raw.Trim();
			// A colon marks a transition: "close:open>closing" becomes trigger close, from open,
			// to closing. An empty from, as in "destroy:>destroyed", is passed on as null.
			int colon = entry.IndexOf(':');
			if (colon >= 0)
			{
				string[] fromTo = entry.Substring(colon + 1).Split('>');
				transitions.Add(new[] {entry.Substring(0, colon), fromTo[0], fromTo[1]});
				named.Add(fromTo[1]);
				continue;
			}
			// Splitting on '=' and '>' turns "closing=0.5>closed" into closing, 0.5 and closed. A
			// plain "idle" gives one part and an untimed state.
			string[] timed = entry.Split('=', '>');
			declared.Add(timed[0]);
			if (timed.Length == 3)
			{
				animator.AddState(timed[0], float.Parse(timed[1], CultureInfo.InvariantCulture), timed[2], layer);
				named.Add(timed[2]);
			}
			else
				animator.AddState(timed[0], 0f, null, layer);
		}
		// States reached only as targets, such as destroyed, are added after the declared ones as
		// untimed states, so the first declared state stays first.
		foreach (string state in named)
		{
			if (!declared.Contains(state))
			{
				declared.Add(state);
				animator.AddState(state, 0f, null, layer);
			}
		}
		// Transitions are added only after all of the layer's states exist.
		foreach (string[] t in transitions)
			animator.AddTransition(t[0], t[2], t[1] == "" ? null : t[1], layer);
		return animator;
	}

	static void Set(object target, string field, object value)
	{
		// GetField finds public fields only, so a misspelled or non-public name returns null and
		// SetValue throws.
		target.GetType().GetField(field).SetValue(target, value);
	}

	/// <summary>Gives each unset public Sprite field a placeholder named after the field.</summary>
	static void Sprites(object target)
	{
		// Only public fields that are still null get a placeholder, so sprites assigned beforehand
		// are kept.
		foreach (var field in target.GetType().GetFields())
		{
			if (field.FieldType == typeof(Sprite) && field.GetValue(target) == null)
				field.SetValue(target, new Sprite { name = field.Name });
		}
	}
}

/// <summary>
/// Stands in for an animation clip's curve on a component's enabled flag (a collider, a text, a
/// button): the target is on only in (or only out of) one state of the Animator on its object or
/// above it.
/// </summary>
public class ClipSwitch : MonoBehaviour
{
	/// <summary>
	/// The component whose enabled flag follows the state, such as a collider, text or button.
	/// </summary>
	public Behaviour target;
	public string state;
	/// <summary>
	/// Which Animator layer to check. The death beam uses layer 1.
	/// </summary>
	public int layer;
	/// <summary>
	/// True means on only inside the state, and false means on everywhere except that state.
	/// </summary>
	public bool onInState;

	public static T Add<T>(T target, string state, int layer, bool onInState) where T : Behaviour
	{
		ClipSwitch clip = target.gameObject.AddComponent<ClipSwitch>();
		clip.target = target;
		clip.state = state;
		clip.layer = layer;
		clip.onInState = onInState;
		// Starts as though the Animator is outside the state. An onInState target begins disabled.
		target.enabled = !onInState;
		return target;
	}

	void Update()
	{
		// GetComponentInParent checks this object first and then its ancestors. Text on the
		// announcer's child finds the announcer's Animator this way.
		bool inState = GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(layer).IsName(state);
		// Each frame, enabled equals whether the state matches onInState. The shield collider is
		// off only in destroyed, and the award name is on only in announce.
		target.enabled = inState == onInState;
	}
}
