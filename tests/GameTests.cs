// One short test for each thing the game does, from its start, through the example's scenes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Short names for the two payment models passed to Play.Start. Play.Fresh registers the scenes
	/// with that model, so the model chosen in each test decides which galaxies the menu offers.
	/// </summary>
	static readonly gameINFO.paymentModel premium = gameINFO.paymentModel.PREMIUM, freemium = gameINFO.paymentModel.FREEMIUM;

	[Fact]
	public void Boot_stores_the_model_fetches_the_ad_string_and_makes_the_user()
	{
		// The server answers paths that start with /TP2.php with "37715" and every other path with
		// "ok". It is created before Play.Start, so WWW_HOST already points at it when the boot
		// scene sends its requests.
		using (Server server = new Server(path => Server.Bytes(path.StartsWith("/TP2.php") ? "37715" : "ok"))) {
			// Play.Start loads scene 0 and runs one second, then loads MAIN and runs two more.
			// Everything asserted below happened within those three simulated seconds.
			Play.Start(freemium);
			Assert.Equal("MAIN", Application.loadedLevelName);
			// FREEMIUM is stored as 1 in the paymodel pref. NextLevelRules writes the same 1 or 0
			// by hand, because it skips boot.
			Assert.Equal(1, PlayerPrefs.GetInt("paymodel"));
			Assert.Equal("google", PlayerPrefs.GetString("targetPlatform"));
			Assert.Equal("37715", PlayerPrefs.GetString("adString"));
			// With the reply "37715" the ad manager ends with adStart 3 and adInterval 7, in place
			// of the 5 and 3 that Play.Fresh set. That shows the reply was applied and not just
			// stored.
			Assert.Equal(3, nwAdManager.adStart);
			Assert.Equal(7, nwAdManager.adInterval);
			Assert.Equal(1, PlayerPrefs.GetInt("contentAvailable"));
			Assert.Equal(36, PlayerPrefs.GetString("UID").Length);
			// Server records each request as "METHOD path?query body". The space after v=1.035
			// therefore pins the query's end, with any body coming after it.
			Assert.Contains(server.Requests(), r => r.StartsWith("GET /TP2.php?o=google&v=1.035 "));
			// The new-user event travels in a POST body to /collect, so ea=NEW_USER is matched in
			// the recorded text and not in the path.
			Assert.Contains(server.Requests(), r => r.StartsWith("POST /collect ") && r.Contains("ea=NEW_USER"));
			// Play.Get fails through Assert when no active object has the name. These lines
			// therefore also check that boot created the crash reporter and left it active.
			CrashReporter reporter = Play.Get<CrashReporter>("CrashReporter");
			Assert.True(reporter.CrashReportingEnabled && reporter.HasPromptedUserToEnableCrashReporting);
			Assert.True(nwEveryPlay._instance != null);
			Assert.True(GameObject.Find("_nwAdManager") != null);
		}
	}

	[Fact]
	public void Analytics_posts_events_and_views_to_the_collect_endpoint()
	{
		// The server is made only after boot. Only the requests from the two calls below are
		// checked against it.
		Play.Start();
		using (Server server = new Server(path => Server.Bytes("ok"))) {
			// In the body the event's fields come in the order t, ec, el, ea, ev. The label comes
			// before the action, and the long 99 is sent as ev.
			nwAnalytics.Instance.sendEventWith("STORE_EVENT", "BUY", "CORE", 99L);
			nwAnalytics.Instance.sendView("/Earth");
			string[] posts = server.Requests();
			Assert.Contains(posts, r => r.StartsWith("POST /collect ") && r.Contains("t=event&ec=STORE_EVENT&el=CORE&ea=BUY&ev=99"));
			// The view name is URL-encoded in the body, so "/Earth" is sent as cd=%2FEarth.
			Assert.Contains(posts, r => r.StartsWith("POST /collect ") && r.Contains("t=appview&cd=%2FEarth"));
		}
	}

	[Fact]
	public void Menu_start_decides_galaxy_states_awards_and_all_levels()
	{
		// The prefs action runs after Fresh and before scene 0 loads, so the menu finds three
		// stars on LVL_K_01 as saved progress.
		Play.Start(premium, () => PlayerPrefs.SetInt("LVL_K_01_stars", 3));
		// Galaxy(index) reads MENU.galaxyManager.galaxies in order. With only three stars in
		// PREMIUM the first galaxy is available and galaxies 1 and 4 stay LOCKED. MenuStartRules
		// needs 80 stars to open the next ones.
		Assert.Equal(Galaxy.GALAXY_STATE.AVAILABLE, Play.Galaxy(0).galaxyState);
		Assert.Equal(Galaxy.GALAXY_STATE.LOCKED, Play.Galaxy(1).galaxyState);
		Assert.Equal(Galaxy.GALAXY_STATE.LOCKED, Play.Galaxy(4).galaxyState);
		Assert.Equal("LOCKED", Play.Text("High Grounds"));
		Assert.Equal(5, PlayerPrefs.GetInt("award1"));
		// all_levels must equal Scenes.levelStrings joined with commas. Adding a scene to Scenes
		// changes this expected value as well.
		Assert.Equal(string.Join(",", Scenes.levelStrings), PlayerPrefs.GetString("all_levels"));
		Assert.Equal(MENU.MENUSTATE.MAIN, Play.Menu.menuState);
		Assert.True(Play.Find("GALAXY_SELECTION").activeSelf);
	}

	[Fact]
	public void Menu_navigates_screens_back_key_background_and_character()
	{
		// Without a star on LVL_K_29, FREEMIUM keeps the options shut (see VideoUnlockRules), and
		// SHOW_OPTIONS below would not open them.
		Play.Start(freemium, () => PlayerPrefs.SetInt("LVL_K_29_stars", 1));
		Play.Tap("Hello World");
		Assert.Equal(MENU.MENUSTATE.LEVEL, Play.Menu.menuState);
		// Play.Send delivers the message through SendMessage and then runs one frame, so changes
		// made in Update show in the next assert.
		Play.Send("MENU", "SHOW_OPTIONS");
		Assert.Equal(MENU.MENUSTATE.OTHER, Play.Menu.menuState);
		Assert.True(Play.Find("OPTIONS").activeSelf);
		Play.Send("MENU", "PREVIOUS_SCREEN");
		Assert.Equal(MENU.MENUSTATE.LEVEL, Play.Menu.menuState);
		// The first Escape from the level list leads back to the galaxies. menuState is read as
		// MAIN only after 1.2 seconds have run.
		Host.PressKey(KeyCode.Escape);
		Host.Run(1.2f);
		Assert.Equal(MENU.MENUSTATE.MAIN, Play.Menu.menuState);
		Play.Send("MENU", "toggleFG");
		Assert.True(Play.Find("BG").activeSelf);
		Play.Send("MENU", "popChar");
		Assert.Equal("popIn", Play.Get<Animation>("popChar").playing);
		// On the galaxy screen the back key needs two presses. The first only writes a warning
		// into galaxyLockedLabel and leaves quitRequested false, and the second quits. Each press
		// needs a Host.Frame before the input is read.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("Press BACK again to quit the game", Play.Text("galaxyLockedLabel"));
		Assert.False(Application.quitRequested);
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void Choosing_a_level_lists_its_stars_and_loads_it_behind_the_fade()
	{
		Play.Start(premium, () => PlayerPrefs.SetInt("LVL_K_01_stars", 2));
		Play.Tap("Hello World");
		// The level button reads the level name, two spaces, then the saved stars out of 3, here 2
		// from LVL_K_01_stars.
		Assert.Equal("K_01  2/3", Play.Text("LVL_K_01"));
		// Tapping the galaxy writes its levels joined with '&'. For Hello World the intro scene
		// lvl1_start comes first, which Play.Level's default history leaves out.
		Assert.Equal("lvl1_start&LVL_K_01&LVL_K_02&LVL_K_29", PlayerPrefs.GetString("galaxy_history"));
		// The level loads behind the fade. Right after the tap MAIN is still loaded, and only
		// after Host.Run(1f) has LVL_K_01 replaced it.
		Play.Tap("LVL_K_01");
		Assert.Equal("Hello World", PlayerPrefs.GetString("currentGalaxy"));
		Assert.True(Play.Find("fadeToBlack").activeSelf);
		Assert.Equal("MAIN", Application.loadedLevelName);
		Host.Run(1f);
		Assert.Equal("LVL_K_01", Application.loadedLevelName);
		// LOAD_LEVEL called inside a level also waits. At 0.5 s levelFade is showing and LVL_K_01
		// is still loaded, and by 1.1 s LVL_K_02 is.
		Play.Get<LVL_SELECT>("LVL_SELECT").LOAD_LEVEL("LVL_K_02");
		Host.Run(0.5f);
		Assert.True(Play.Find("levelFade").activeSelf);
		Assert.Equal("LVL_K_01", Application.loadedLevelName);
		Host.Run(0.6f);
		Assert.Equal("LVL_K_02", Application.loadedLevelName);
	}

	[Fact]
	public void Store_offers_a_galaxy_and_an_unpaid_attempt_closes_the_popup()
	{
		Play.Start(freemium);
		// In FREEMIUM, Core (galaxy 3) is a store item, so tapping it opens the buy popup and not
		// a level list.
		Play.Tap("Core");
		Assert.True(Play.Find("popup").activeSelf);
		Assert.Equal("Unlock [ff0000]Core", Play.Text("buyGalaxyName"));
		// No purchase is recorded with Unibiller, so BUY_ONE does not complete. The popup's
		// closeTween starts, buyChar is gone after 0.6 s, Core stays STORE_ITEM and core_bought
		// stays 0. StoreRules records the purchase first and gets the opposite result.
		Play.Send("MENU", "BUY_ONE");
		Assert.True(Play.Get<nwBuyPopup>("BuyPopup").closeTween.enabled);
		Host.Run(0.6f);
		Assert.Null(GameObject.Find("buyChar"));
		Assert.Equal(Galaxy.GALAXY_STATE.STORE_ITEM, Play.Galaxy(3).galaxyState);
		Assert.Equal(0, PlayerPrefs.GetInt("core_bought"));
	}

	[Fact]
	public void Video_unlock_rewards_the_galaxy_once_the_ad_is_watched()
	{
		Play.Start(freemium, () => PlayerPrefs.SetInt("LVL_K_29_stars", 1));
		Play.Send("MENU", "SHOW_OPTIONS");
		Assert.True(Play.Find("OPTIONS").activeSelf);
		// VungleAndroid.playIncentivizedAd raises onAdEndEvent one second after it is called, so
		// running 1.5 s covers the whole ad. Until the ad ends, the button label reads "loading
		// video...".
		Play.Send("MENU", "playVungleEA");
		Assert.Equal("loading video...", Play.Text("unlockEA"));
		Host.Run(1.5f);
		// Only the watched galaxy's pref is set: V_EA becomes 1 and V_HG stays 0. Earth, galaxy 2,
		// turns AVAILABLE and the menu returns to MAIN.
		Assert.Equal(1, PlayerPrefs.GetInt("V_EA"));
		Assert.Equal(0, PlayerPrefs.GetInt("V_HG"));
		Assert.Equal(Galaxy.GALAXY_STATE.AVAILABLE, Play.Galaxy(2).galaxyState);
		Assert.Equal("AVAILABLE", Play.Text("Earth"));
		Assert.Equal("Galaxy Unlocked!", Play.Text("galaxyLockedLabel"));
		Assert.Equal(MENU.MENUSTATE.MAIN, Play.Menu.menuState);
	}

	[Fact]
	public void Level_play_applies_the_theme_moves_the_character_and_picks_up_stars()
	{
		// Play.Fresh without Start skips boot and the menu. Play.Level writes currentGalaxy and
		// galaxy_history itself before it loads the scene.
		Play.Fresh();
		Play.Level("LVL_H_01", "High Grounds", "LVL_H_01&LVL_H_02&LVL_H_03");
		nwCharacter character = Play.Get<nwCharacter>("CHARACTER_SYSTEM");
		// With High Grounds as the current galaxy, the level shows WIN_HIGHGROUNDS and the
		// character gets the body1 material.
		Assert.True(Play.Find("WIN_HIGHGROUNDS").activeSelf);
		Assert.Equal("body1", character.characterBodyMaterial.name);
		Assert.True(character.antennaCollider.charScript == character);
		// The mouse position at the DPAD tap picks the direction. At (100, 220) one step ends at
		// (0, 0.5, 1) with stepID 1, while LevelFlowRules taps at (220, 220) and ends at (1, 0.5,
		// 0).
		Host.SetMouse(100f, 220f);
		Play.Tap("DPAD");
		Assert.Equal(new Vector3(0f, 0.5f, 1f), character.transform.position);
		Assert.Equal(1, character.stepID);
		// The face frame is the material's _MainTex offset, read before and after 0.2 s. A changed
		// offset shows the animator moved to another frame.
		Material face = Play.Get<nwCharacterFaceAnimator>("face").targetMaterial;
		Vector2 frame = face.GetTextureOffset("_MainTex");
		Host.Run(0.2f);
		Assert.NotEqual(frame, face.GetTextureOffset("_MainTex"));
		// Picking up STAR3 counts one star without finishing the level. CollectRequiredStars uses
		// STAR1 and STAR2 to finish it.
		Host.TriggerEnter(Play.Find("STAR3"));
		nwMAIN main = Play.Get<nwMAIN>("_MAIN SCRIPT");
		Assert.Equal(1, main.starsCollected);
		Assert.False(main.LEVEL_FINISHED);
		Play.Tap("GUIDE_BTN");
		// The guide line appears at (0, 0.1, 1) and is removed by 7.1 s later.
		Assert.Equal(new Vector3(0f, 0.1f, 1f), Play.Find("guideLine").transform.position);
		Host.Run(7.1f);
		Assert.Null(GameObject.Find("guideLine"));
	}

	[Fact]
	public void Intro_cut_scene_drops_the_character_then_hands_over_to_the_level()
	{
		Play.Fresh();
		Play.Level("lvl1_start", "Hello World", "lvl1_start&LVL_K_01");
		nwCharacter character = Play.Get<nwCharacter>("CHARACTER_SYSTEM");
		// While the intro plays, music and DPAD are not active. Play.Find would fail on them, so
		// GameObject.Find is checked for null.
		Assert.Null(GameObject.Find("music"));
		Assert.Null(GameObject.Find("DPAD"));
		// The runs add up. The portal animation plays at 2 s, idle at 5.5 s, and by 13.5 s DPAD
		// and music are active and introScene is gone.
		Host.Run(2f);
		Assert.Equal("portal", character.charAnimations.playing);
		Host.Run(3.5f);
		Assert.Equal("idle", character.charAnimations.playing);
		Host.Run(8f);
		Assert.True(Play.Find("DPAD").activeSelf);
		Assert.True(Play.Find("music").activeSelf);
		Assert.Null(GameObject.Find("introScene"));
		Play.CollectRequiredStars();
		// Stars from lvl1_start are saved under LVL_S_00_stars, not under the scene's name, and
		// the progress label reads 2/6.
		Assert.Equal(2, PlayerPrefs.GetInt("LVL_S_00_stars"));
		Assert.Equal("2/6", Play.Text("progress"));
	}

	[Fact]
	public void Level_end_shows_the_award_and_goes_on_to_the_next_level()
	{
		Play.Fresh();
		Play.Level("LVL_K_01");
		Play.CollectRequiredStars();
		// Two stars finish the level and are saved. The award header for that case is "Nice
		// work!".
		Assert.Equal(2, PlayerPrefs.GetInt("LVL_K_01_stars"));
		Assert.Equal("2/9", Play.Text("progress"));
		Assert.Equal("Nice work!", Play.Text("praiseHeader"));
		// nextLevel2 loads the entry after LVL_K_01 in galaxy_history, LVL_K_02, within the same
		// frame.
		Play.Send("AWARD", "nextLevel2");
		Assert.Equal("LVL_K_02", Application.loadedLevelName);
		Host.Run(0.5f);
		// Going back to the menu from a level opens the current galaxy's level list, with the
		// stars saved in this test.
		Play.Tap("MENU_BTN");
		Host.Run(2f);
		Assert.Equal("MAIN", Application.loadedLevelName);
		Assert.Equal(MENU.MENUSTATE.LEVEL, Play.Menu.menuState);
		Assert.Equal("K_01  2/3", Play.Text("LVL_K_01"));
	}

	[Fact]
	public void Achievements_store_the_achieved_id_and_show_the_popup()
	{
		Play.Start();
		// A progress of 100 for "redshift" stores its id in the achieved pref and shows the popup,
		// which is gone 7 s later.
		Play.Get<nwAchievements>("Achievements").ReportProgress("redshift", 100.0, null);
		Assert.Equal("ACHIEVEMENT_ID_REDSHIFT", PlayerPrefs.GetString("achieved"));
		Assert.Equal("Redshift", Play.Text("achTitle"));
		Host.Run(7f);
		Assert.Null(GameObject.Find("achPopup"));
	}

	[Fact]
	public void Promo_ad_fetches_its_json_and_images_shows_them_and_opens_the_link()
	{
		byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 1, 64, 0, 0, 0, 200, 8, 6, 0, 0, 0 };
		// The cw and ch values come back as the collider size (200, 100, 1). g_id is the id in the
		// store link opened below.
		string json = "{\"A\":\"big\",\"B\":\"small\",\"M\":\"0\",\"L\":\"1\",\"t1\":\"0.5\",\"t2\":\"1\",\"cw\":\"200\",\"ch\":\"100\",\"cr\":\"40\",\"g_id\":\"org.example.game\",\"i_id\":\"1\",\"w_id\":\"\"}";
		// The promo is checked only after these seven played levels and 98 s of run time. MAIN is
		// then loaded again, with the server already answering.
		Play.Start(premium, () => PlayerPrefs.SetInt("levels_played", 7));
		Host.Run(98f);
		// Any path ending in .png gets the image bytes, and /game/nwad.php gets the JSON. Every
		// other path gets null, which Serve answers with 404.
		using (Server server = new Server(path => path.EndsWith(".png") ? png : Server.Bytes(path.StartsWith("/game/nwad.php") ? json : null))) {
			Application.LoadLevel("MAIN");
			Host.Run(0.2f);
			nadw promo = Play.Get<nadw>("nadw");
			Assert.Equal(320, promo.TG.mainTexture.width);
			Assert.Equal(new Vector3(200f, 100f, 1f), promo.bCol.size);
			Host.Run(0.5f);
			Assert.True(Play.Find("adImage").activeSelf);
			Assert.Null(GameObject.Find("adIcon"));
			Host.Run(1f);
			Assert.True(Play.Find("adIcon").activeSelf);
			promo.openAddy();
			Assert.Equal("https://play.google.com/store/apps/details?id=org.example.game", Application.openedURLs.Last());
			// The query carries p, v and o first, and later res=960 and e=google. The o value is
			// not pinned.
			Assert.Contains(server.Requests(), r => r.StartsWith("GET /game/nwad.php?p=9jgk&v=1.035&o=") && r.Contains("&res=960&e=google "));
		}
	}

	[Fact]
	public void Rating_logs_the_event_and_the_buy_popup_thanks_the_player()
	{
		Play.Start();
		// On the menu's BuyPopup, rate only changes the label text. The level's RATE_BTN below
		// counts and logs.
		Play.Send("BuyPopup", "rate");
		Assert.Equal("THANK YOU!", Play.Get<nwBuyPopup>("BuyPopup").textLabel.text);
		Play.Fresh();
		Play.Level("LVL_K_01");
		List<string> logs = new List<string>();
		// The handler is added after Play.Level, so boot and scene-load logs are not captured and
		// the list must match exactly.
		Application.logMessageReceived += (text, stack, type) => logs.Add(text);
		Play.Send("RATE_BTN", "rate");
		// One rate press sets the rate pref to 10, counts one UniRate event and logs "Rated" then
		// "user has rated".
		Assert.Equal(10, PlayerPrefs.GetInt("rate"));
		Assert.Equal(1, UniRate.Instance.eventCount);
		Assert.Equal(new[] { "Rated", "user has rated" }, logs);
	}

	[Fact]
	public void Debug_screen_restores_and_saves_its_toggles_and_wipes_prefs()
	{
		Play.Start(premium, () => {
			PlayerPrefs.SetString("LIVES_MODE", "NO_LIVES");
			PlayerPrefs.SetString("EMPTY_STARUI", "EMPTY_STARS");
			PlayerPrefs.SetInt("SHOWTIMER", 1);
		});
		// Only LIVES_MODE, EMPTY_STARUI and SHOWTIMER were set before boot. The toggles read those
		// back, and HIDESTARUI reads true as well.
		Assert.True(Play.Get<UIToggle>("toggle_NO_LIVES").value);
		Assert.False(Play.Get<UIToggle>("toggle_LIVES").value);
		Assert.True(Play.Get<UIToggle>("toggle_EMPTY_STARS").value);
		Assert.True(Play.Get<UIToggle>("toggle_HIDESTARUI").value);
		Assert.True(Play.Get<UIToggle>("toggle_SHOWTIMER").value);
		Assert.EndsWith("FPS: 50", Play.Text("debugInfo"));
		// Tapping a toggle writes its pref at once: LIVES_MODE becomes "LIVES" and emptyStarGroup
		// is hidden.
		Play.Tap("toggle_LIVES");
		Assert.Equal("LIVES", PlayerPrefs.GetString("LIVES_MODE"));
		Assert.Null(GameObject.Find("emptyStarGroup"));
		Play.Tap("toggle_HIDESTARUI");
		// The default of -1 tells an unset HIDESTARUI apart from one that was written as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("HIDESTARUI", -1));
		UIPopupList mode = Play.Get<UIPopupList>("gameMode");
		Assert.Equal("English,Deutsch", string.Join(",", mode.items));
		List<string> logs = new List<string>();
		Application.logMessageReceived += (text, stack, type) => logs.Add(text);
		Play.Tap("gameMode");
		// Tapping the popup list logs the item it moves to, Deutsch, the second of the two.
		Assert.Equal(new[] { "Deutsch" }, logs);
		// DELETE_PREFS removes the prefs at once, but toggle_LIVES is re-read only after 0.5 s.
		Play.Tap("DELETE_PREFS");
		Assert.False(PlayerPrefs.HasKey("LIVES_MODE"));
		Host.Run(0.5f);
		Assert.False(Play.Get<UIToggle>("toggle_LIVES").value);
	}

	[Fact]
	public void Scene_helpers_set_up_the_level()
	{
		Play.Fresh();
		Play.Level("LVL_K_01");
		Assert.True(Play.Find("tabletLayout").activeSelf);
		Assert.Null(GameObject.Find("phoneLayout"));
		Assert.True(Play.Find("sun").activeSelf);
		Assert.Equal(LightShadows.None, Play.Get<Light>("fill").shadows);
		Assert.Equal(-360f, Play.Find("alignedButton").transform.localPosition.x);
		// Get returns null through its "as T" cast when the object exists but the component is
		// gone. alignedButton has moved to x -360 and lost its nwAlign.
		Assert.Null(Play.Get<nwAlign>("alignedButton"));
		Assert.Equal("faceSheet", Play.Get<MeshRenderer>("body").materials[1].name);
		Assert.False(Play.Get<MeshRenderer>("editorGizmo").enabled);
		Assert.True(Play.Find("charMarker").transform.parent == Play.Find("CHARACTER_SYSTEM").transform);
		// animDelay holds its animation. Nothing plays 0.5 s into the level, and hintBounce plays
		// by 3.5 s.
		Assert.Null(Play.Get<Animation>("animDelay").playing);
		Host.Run(3f);
		Assert.Equal("hintBounce", Play.Get<Animation>("animDelay").playing);
		Assert.Null(GameObject.Find("hint"));
		Assert.InRange(Play.Find("charShadow").transform.position.y, 0.09f, 0.1f);
	}
}
