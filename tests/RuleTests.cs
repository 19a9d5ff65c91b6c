// The rules, branches and error paths the game rests on, grouped by the part that holds them.
using System;
using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class AdStringRules
{
	/// <summary>
	/// Each row starts from a stored "12345". A four-character reply leaves that string in place,
	/// and the interval comes out 2. No reply stores "55505" with interval 5. "55595" is stored,
	/// turns ads off and gives interval 5.
	/// </summary>
	[Theory]
	[InlineData("3771", "12345", true, 2)]
	[InlineData(null, "55505", true, 5)]
	[InlineData("55595", "55595", false, 5)]
	public void Reply_of_five_characters_is_applied_others_kept_a_failure_stores_the_default(string reply, string stored, bool adsOn, int interval)
	{
		// Server.Bytes(null) returns null and Serve answers that with 404, so the null row
		// exercises the failure path.
		using (Server server = new Server(path => Server.Bytes(reply))) {
			Play.Start(gameINFO.paymentModel.PREMIUM, () => PlayerPrefs.SetString("adString", "12345"));
			Assert.Equal(stored, PlayerPrefs.GetString("adString"));
			Assert.Equal(adsOn, nwAdManager.adsEnabled);
			Assert.Equal(interval, nwAdManager.adInterval);
		}
	}
}

public class NextLevelRules
{
	/// <summary>
	/// LVL_K_29 is last in its history and LVL_K_02 is missing from its history, so both go back to
	/// MAIN. Tr0n's last level ends the game only in PREMIUM and Earth's in FREEMIUM. With V_TR in
	/// FREEMIUM, T_02 goes on to T_03, but T_03 returns to MAIN although LVL_C_01 follows it.
	/// </summary>
	[Theory]
	[InlineData("PREMIUM", "Hello World", "LVL_K_01&LVL_K_02&LVL_K_29", "LVL_K_29", "", "MAIN")]
	[InlineData("PREMIUM", "Hello World", "LVL_H_01&LVL_H_02", "LVL_K_02", "", "MAIN")]
	[InlineData("PREMIUM", "Tr0n", "LVL_T_01&LVL_T_02&LVL_T_03", "LVL_T_03", "", "gameEnd")]
	[InlineData("FREEMIUM", "Tr0n", "LVL_T_01&LVL_T_02&LVL_T_03", "LVL_T_03", "", "MAIN")]
	[InlineData("FREEMIUM", "Earth", "LVL_E_01&LVL_E_02&LVL_E_03", "LVL_E_03", "", "gameEnd")]
	[InlineData("FREEMIUM", "Tr0n", "LVL_T_01&LVL_T_02&LVL_T_03&LVL_C_01", "LVL_T_03", "V_TR", "MAIN")]
	[InlineData("FREEMIUM", "Tr0n", "LVL_T_01&LVL_T_02&LVL_T_03&LVL_C_01", "LVL_T_02", "V_TR", "LVL_T_03")]
	public void Next_level_follows_the_history_ends_galaxies_and_holds_the_preview_limit(string model, string galaxy, string history, string scene, string unlocked, string expected)
	{
		Play.Fresh((gameINFO.paymentModel)Enum.Parse(typeof(gameINFO.paymentModel), model));
		// Fresh only registers the scenes with the model. The paymodel pref that boot writes is
		// set by hand, 1 for FREEMIUM as the boot test asserts.
		PlayerPrefs.SetInt("paymodel", model == "FREEMIUM" ? 1 : 0);
		if (unlocked.Length > 0) {
			PlayerPrefs.SetInt(unlocked, 1);
		}
		Play.Level(scene, galaxy, history);
		Play.CollectRequiredStars();
		Play.Send("AWARD", "nextLevel2");
		Assert.Equal(expected, Application.loadedLevelName);
	}

	[Fact]
	public void The_last_level_of_a_galaxy_marks_it_done_on_the_award_screen()
	{
		Play.Fresh();
		Play.Level("LVL_K_29");
		Play.CollectRequiredStars();
		// LVL_K_29 is the last level of Hello World, so finishing it sets hello_world_done and
		// shows the galaxy's name in capitals with "- COMPLETED!".
		Assert.Equal(1, PlayerPrefs.GetInt("hello_world_done"));
		Assert.Equal("HELLO WORLD- COMPLETED!", Play.Text("praise"));
		Assert.True(Play.Find("awardBG").activeSelf);
	}

	[Fact]
	public void A_better_star_count_is_kept_a_worse_one_is_not()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("LVL_K_01_stars", 1);
		Play.Level("LVL_K_01");
		// STAR3 plus the two required stars raises the saved 1 to 3. After the reload only two are
		// collected, and 3 stays saved.
		Host.TriggerEnter(Play.Find("STAR3"));
		Play.CollectRequiredStars();
		Assert.Equal(3, PlayerPrefs.GetInt("LVL_K_01_stars"));
		Play.Get<GAMEMANAGER>("GAMEMANAGER").reloadLevel();
		Host.Frame();
		Play.CollectRequiredStars();
		Assert.Equal(3, PlayerPrefs.GetInt("LVL_K_01_stars"));
		Assert.Equal("LVL_K_01", Application.loadedLevelName);
	}
}

public class InterstitialRules
{
	/// <summary>
	/// adPref is set to 0 and a Chartboost object is made before the level loads. The log handler
	/// is added after Fresh, so only logs from this level on are collected.
	/// </summary>
	static List<string> PlayLevelNine(int levelsPlayedBefore)
	{
		Play.Fresh();
		List<string> logs = new List<string>();
		Application.logMessageReceived += (text, stack, type) => logs.Add(text);
		PlayerPrefs.SetInt("levels_played", levelsPlayedBefore);
		PlayerPrefs.SetInt("adPref", 0);
		new GameObject("Chartboost").AddComponent(typeof(Chartboost));
		Play.Level("LVL_E_01", "Earth", "LVL_E_01&LVL_E_02&LVL_E_03");
		Play.CollectRequiredStars();
		return logs;
	}

	[Fact]
	public void An_ad_shows_on_every_interval_past_the_start_and_the_level_follows_its_close()
	{
		// With Fresh's adStart 5 and adInterval 3, two levels played before puts this level on an
		// ad turn. The next level waits for the ad to close: LVL_E_01 is still loaded at 0.5 s and
		// LVL_E_02 by 2 s.
		List<string> logs = PlayLevelNine(2);
		Play.Send("AWARD", "nextLevel2");
		Host.Run(0.5f);
		Assert.Contains("didDisplayInterstitial: GameScreen", logs);
		Assert.Equal("LVL_E_01", Application.loadedLevelName);
		Host.Run(1.5f);
		Assert.Equal("LVL_E_02", Application.loadedLevelName);
	}

	/// <summary>
	/// The rows cover three ways to get no ad: three levels played before (off the turn),
	/// all_bought set, and adsEnabled false. Both settings change after the level is finished, so
	/// they count when the next level is asked for, and it then loads at once.
	/// </summary>
	[Theory]
	[InlineData(3, false, false)]
	[InlineData(2, true, false)]
	[InlineData(2, false, true)]
	public void No_ad_off_the_interval_when_bought_or_with_ads_off(int levelsPlayedBefore, bool bought, bool adsOff)
	{
		List<string> logs = PlayLevelNine(levelsPlayedBefore);
		PlayerPrefs.SetInt("all_bought", bought ? 123 : 0);
		nwAdManager.adsEnabled = !adsOff;
		Play.Send("AWARD", "nextLevel2");
		Assert.Equal("LVL_E_02", Application.loadedLevelName);
		Assert.DoesNotContain("didDisplayInterstitial: GameScreen", logs);
	}

	[Fact]
	public void A_silent_ad_network_holds_the_next_level_ten_seconds_at_most()
	{
		PlayLevelNine(2);
		// With silent set the ad never reports back. The next level still comes: LVL_E_01 is
		// loaded at 9.5 s and LVL_E_02 by 10.5 s.
		Chartboost.silent = true;
		Play.Send("AWARD", "nextLevel2");
		Host.Run(9.5f);
		Assert.Equal("LVL_E_01", Application.loadedLevelName);
		Host.Run(1f);
		Assert.Equal("LVL_E_02", Application.loadedLevelName);
	}
}

public class MenuStartRules
{
	/// <summary>
	/// Galaxies run Hello World, High Grounds, Earth, Core, Tr0n. In PREMIUM, 80 stars open the
	/// first three, while earth_done and core_done open 3 and 4 but not 1 and 2. In FREEMIUM, stars
	/// never open 3 and 4. core_bought or a V_ pref opens one galaxy and all_bought opens all. V_CO
	/// and V_TR alone give PREVIEW, except under adString 55575, where V_TR makes Tr0n AVAILABLE.
	/// </summary>
	[Theory]
	[InlineData("PREMIUM", "LVL_K_01_stars=80", "AVAILABLE AVAILABLE AVAILABLE LOCKED LOCKED")]
	[InlineData("PREMIUM", "earth_done=1 core_done=1", "AVAILABLE LOCKED LOCKED AVAILABLE AVAILABLE")]
	[InlineData("FREEMIUM", "LVL_K_01_stars=80", "AVAILABLE AVAILABLE AVAILABLE STORE_ITEM STORE_ITEM")]
	[InlineData("FREEMIUM", "core_bought=123 V_HG=1", "AVAILABLE AVAILABLE LOCKED AVAILABLE STORE_ITEM")]
	[InlineData("FREEMIUM", "all_bought=123", "AVAILABLE AVAILABLE AVAILABLE AVAILABLE AVAILABLE")]
	[InlineData("FREEMIUM", "V_CO=1 V_TR=1", "AVAILABLE LOCKED LOCKED PREVIEW PREVIEW")]
	[InlineData("FREEMIUM", "adString=55575 hello_world_done=1 V_TR=1", "AVAILABLE AVAILABLE LOCKED LOCKED AVAILABLE")]
	public void Galaxy_states_follow_pay_model_stars_done_bought_and_video_unlocks(string model, string prefs, string states)
	{
		// A row's adString goes out as the server's reply and is not set as a pref, because boot
		// writes adString from the reply. Other rows get "55505", the value stored on failure in
		// AdStringRules.
		string adString = prefs.StartsWith("adString=") ? prefs.Substring(9, 5) : "55505";
		using (Server server = new Server(path => Server.Bytes(adString))) {
			// SetInts parses "key=value" pairs, so the adString entry is filtered out.
			Play.Start((gameINFO.paymentModel)Enum.Parse(typeof(gameINFO.paymentModel), model), () => Play.SetInts(string.Join(" ", prefs.Split(' ').Where(p => !p.StartsWith("adString=")))));
		}
		// The galaxy states were decided during Start, so reading them after the server is
		// disposed is fine.
		Assert.Equal(states, string.Join(" ", Play.Menu.galaxyManager.galaxies.Select(g => g.galaxyState)));
	}

	[Theory]
	[InlineData(1, MENU.MENUSTATE.MAIN)]
	[InlineData(2, MENU.MENUSTATE.LEVEL)]
	public void Coming_back_from_a_level_returns_to_galaxies_or_levels(int menu, MENU.MENUSTATE state)
	{
		Play.Start(gameINFO.paymentModel.PREMIUM, () => {
			PlayerPrefs.SetInt("menu", menu);
			PlayerPrefs.SetString("currentGalaxy", "Hello World");
		});
		// A menu pref of 1 returns to the galaxies and 2 to Hello World's level list. Either way
		// the pref reads 0 afterwards.
		Assert.Equal(state, Play.Menu.menuState);
		Assert.Equal(0, PlayerPrefs.GetInt("menu"));
		Assert.Equal(menu == 2, GameObject.Find("LVL_K_29") != null);
	}

	/// <summary>
	/// In PREMIUM the message names the 80 stars needed and the 12 saved on LVL_H_02, the only
	/// saved count. FREEMIUM asks for the previous galaxy instead.
	/// </summary>
	[Theory]
	[InlineData("PREMIUM", "Collect at  least [FFCC00]80 STARS[FFFFFF] to unlock! You have [FF0000]12")]
	[InlineData("FREEMIUM", "Galaxy Locked. Complete previous galaxy to play!")]
	public void A_locked_galaxy_tells_how_to_unlock_it(string model, string message)
	{
		Play.Start((gameINFO.paymentModel)Enum.Parse(typeof(gameINFO.paymentModel), model), () => PlayerPrefs.SetInt("LVL_H_02_stars", 12));
		Play.Tap("Earth");
		Assert.Equal(message, Play.Text("galaxyLockedLabel"));
		Assert.Equal(MENU.MENUSTATE.MAIN, Play.Menu.menuState);
		Assert.Null(GameObject.Find("LVL_E_01"));
	}
}

public class VideoUnlockRules
{
	/// <summary>
	/// In PREMIUM the options stay shut with no reason and no button. In FREEMIUM a missing
	/// LVL_K_29 star and all four V_ prefs each give a reason and keep unlockBtn. tr0n_bought and
	/// crashed=11 each shut the options silently, without the button.
	/// </summary>
	[Theory]
	[InlineData("PREMIUM", "LVL_K_29_stars=1", "", false)]
	[InlineData("FREEMIUM", "", "Please complete TUTORIAL  levels first", true)]
	[InlineData("FREEMIUM", "LVL_K_29_stars=1 V_HG=1 V_EA=1 V_CO=1 V_TR=1", "Everything already unlocked", true)]
	[InlineData("FREEMIUM", "LVL_K_29_stars=1 tr0n_bought=123", "", false)]
	[InlineData("FREEMIUM", "LVL_K_29_stars=1 crashed=11", "", false)]
	public void Options_stay_shut_with_the_reason_when_no_unlock_is_offered(string model, string prefs, string reason, bool button)
	{
		Play.Start((gameINFO.paymentModel)Enum.Parse(typeof(gameINFO.paymentModel), model), () => Play.SetInts(prefs));
		Play.Tap("Hello World");
		Play.Send("MENU", "SHOW_OPTIONS");
		Assert.Null(GameObject.Find("OPTIONS"));
		Assert.Equal(reason, Play.Text("galaxyLockedLabel"));
		Assert.Equal(button, GameObject.Find("unlockBtn") != null);
	}

	[Fact]
	public void An_unlocked_galaxy_is_not_offered_again()
	{
		Play.Start(gameINFO.paymentModel.FREEMIUM, () => {
			PlayerPrefs.SetInt("LVL_K_29_stars", 1);
			PlayerPrefs.SetInt("V_HG", 1);
		});
		Play.Send("MENU", "SHOW_OPTIONS");
		// An unlocked galaxy's label stays "[00ff00]UNLOCKED" after the video. The menu stays in
		// OTHER, unlike the MAIN of a fresh unlock.
		Assert.Equal("[00ff00]UNLOCKED", Play.Text("unlockHG"));
		Play.Send("MENU", "playVungleHG");
		Host.Run(1.5f);
		Assert.Equal("[00ff00]UNLOCKED", Play.Text("unlockHG"));
		Assert.Equal(MENU.MENUSTATE.OTHER, Play.Menu.menuState);
	}
}

public class StoreRules
{
	/// <summary>
	/// Item 0 is Core's purchase, 1 is Tr0n's and 2 is the all-galaxies one, as the bought prefs
	/// asserted below show.
	/// </summary>
	static string Id(int item)
	{
		Unibiller.Initialise();
		return Unibiller.AllPurchasableItems[item].Id;
	}

	[Fact]
	public void A_recorded_purchase_is_restored_when_the_biller_is_ready()
	{
		// The purchase is recorded inside the prefs action, before scene 0, and boot turns it into
		// tr0n_bought 123.
		Play.Start(gameINFO.paymentModel.FREEMIUM, () => Unibiller.RecordPurchase(Id(1)));
		Assert.Equal(123, PlayerPrefs.GetInt("tr0n_bought"));
		Assert.Equal(Galaxy.GALAXY_STATE.AVAILABLE, Play.Galaxy(4).galaxyState);
		Assert.Equal(Galaxy.GALAXY_STATE.STORE_ITEM, Play.Galaxy(3).galaxyState);
	}

	[Fact]
	public void An_owned_item_completes_instead_of_buying_again()
	{
		Play.Start(gameINFO.paymentModel.FREEMIUM);
		Play.Tap("Core");
		// Because Core is already owned, BUY_ONE completes. It sets core_bought, opens Core and
		// shows the payment message.
		Unibiller.RecordPurchase(Id(0));
		Play.Send("MENU", "BUY_ONE");
		Assert.Equal(123, PlayerPrefs.GetInt("core_bought"));
		Assert.Equal("AVAILABLE AVAILABLE AVAILABLE AVAILABLE STORE_ITEM", string.Join(" ", Play.Menu.galaxyManager.galaxies.Select(g => g.galaxyState)));
		Assert.Equal("Payment successful! We hope you enjoy!", Play.Text("galaxyLockedLabel"));
		Unibiller.RecordPurchase(Id(2));
		Play.Send("MENU", "BUY_ALL");
		Assert.Equal(123, PlayerPrefs.GetInt("all_bought"));
		Assert.Equal(Galaxy.GALAXY_STATE.AVAILABLE, Play.Galaxy(4).galaxyState);
	}

	[Fact]
	public void Redeem_and_refund_report_back()
	{
		List<string> logs = new List<string>();
		Play.Start(gameINFO.paymentModel.FREEMIUM);
		// The handler is added after Start, so only logs from REDEEM on are checked. The refund
		// event goes to a server made after boot.
		Application.logMessageReceived += (text, stack, type) => logs.Add(text);
		Play.Send("MENU", "REDEEM");
		Assert.Contains("Transactions restored.True", logs);
		using (Server server = new Server(path => Server.Bytes("ok"))) {
			Play.Menu.onRefund(Unibiller.AllPurchasableItems[1]);
			Assert.Contains(server.Requests(), r => r.Contains("ea=REFUND"));
		}
	}
}

public class AchievementRules
{
	[Fact]
	public void Names_map_to_ids_the_list_has_no_repeats_and_low_progress_is_ignored()
	{
		Play.Start();
		nwAchievements achievements = Play.Get<nwAchievements>("Achievements");
		// The second "qgrav" adds nothing and "boson" at 50 is ignored, so achieved keeps the
		// first-report order with no repeats.
		achievements.ReportProgress("qgrav", 100.0, null);
		achievements.ReportProgress("lightyear", 100.0, null);
		achievements.ReportProgress("qgrav", 100.0, null);
		achievements.ReportProgress("boson", 50.0, null);
		Assert.Equal("ACHIEVEMENT_ID_QGRAV,ACHIEVEMENT_ID_LIGHTYEAR", PlayerPrefs.GetString("achieved"));
	}
}

public class AwardRules
{
	/// <summary>
	/// The LVL_K_02 play keeps its saved 3, 3 or 2, so the galaxy totals are 9, 6 and 2 stars. The
	/// bar is total/9 of 600: 9 gives 600, 6 gives 400, and 2 gives 133.
	/// </summary>
	[Theory]
	[InlineData("3,3,3", "Amazing!", "You have found all the Stars!", 600, "gold")]
	[InlineData("1,3,2", "Impressive!", "You have found most of the Stars!", 400, "silver")]
	[InlineData("0,2,0", "Nice work!", "You have found half the Stars!", 133, "bronze")]
	public void Bar_cup_and_praise_follow_the_galaxys_stars(string stars, string header, string praise, int width, string cup)
	{
		Play.Fresh();
		string[] levels = { "LVL_K_01", "LVL_K_02", "LVL_K_29" };
		for (int i = 0; i < 3; i++) {
			PlayerPrefs.SetInt(levels[i] + "_stars", int.Parse(stars.Split(',')[i]));
			// The award thresholds are set to 3, 6 and 9 for award0 to award2.
			PlayerPrefs.SetInt("award" + i, 3 * i + 3);
		}
		Play.Level("LVL_K_02", "Hello World", "LVL_K_01&LVL_K_02&LVL_K_29");
		Play.CollectRequiredStars();
		Assert.Equal(header, Play.Text("praiseHeader"));
		Assert.Equal(praise, Play.Text("praise"));
		nwAwardUI award = Play.Get<nwAwardUI>("AWARD");
		Assert.Equal(width, award.progressBars[0].width);
		Assert.Equal(cup, award.bigCups[0].mainTexture.name);
		// The expected x for the second cup evaluates to 6 × 480 / 9 = 320, checked to 3 decimals.
		Assert.Equal((6 + 0) * 480f / 9f, award.cupTextures[1].transform.localPosition.x, 3);
	}
}

public class CrumblingPlatformRules
{
	/// <summary>
	/// Tapping at (220, 220) moves the character onto the CRUMBLE platform.
	/// </summary>
	static nwCrumblingPlatform StepOn()
	{
		Play.Fresh();
		Play.Level("LVL_K_01");
		Host.SetMouse(220f, 220f);
		Play.Tap("DPAD");
		return Play.Get<nwCrumblingPlatform>("CRUMBLE");
	}

	[Fact]
	public void Stepped_on_it_shakes_falls_and_comes_back_once_the_character_leaves()
	{
		nwCrumblingPlatform platform = StepOn();
		nwCharacter character = Play.Get<nwCharacter>("CHARACTER_SYSTEM");
		// The timeline runs as follows. On the step the collider turns off and nonFragmented is
		// 0.98. By 2 s it shakes. At 2.6 s the block is gone, the fragments are unparented and the
		// character is held. The fall plays at 3.1 s and the character is free at 7.1 s. The block
		// returns at (1, 0, 0) only 0.6 s after the character steps off.
		Assert.False(platform.collider.enabled);
		Assert.Equal(Vector3.one * 0.98f, platform.nonFragmented.size);
		Host.Run(2f);
		Assert.NotEqual(Vector3.zero, platform.crumbleObj.transform.localPosition);
		Host.Run(0.6f);
		Assert.Null(GameObject.Find("block"));
		Assert.True(Play.Find("fragments(Clone)").transform.parent == null);
		Assert.True(Play.Find("smoke").activeSelf);
		Assert.True(character.cantMove);
		Host.Run(0.5f);
		Assert.Equal("fall", character.charAnimations.playing);
		Host.Run(4f);
		Assert.False(character.cantMove);
		Assert.Null(GameObject.Find("block"));
		Host.SetMouse(100f, 100f);
		Play.Tap("DPAD");
		Host.Run(0.6f);
		Assert.True(Play.Find("block").activeSelf);
		Assert.True(platform.collider.enabled);
		Assert.Equal(Vector3.right, platform.transform.position);
	}

	[Fact]
	public void Left_before_the_shake_it_stays()
	{
		// Stepping off in the same frame as stepping on: after 4 s the block is still there, with
		// no fragments and the character free.
		StepOn();
		Host.SetMouse(100f, 100f);
		Play.Tap("DPAD");
		Host.Run(4f);
		Assert.True(Play.Find("block").activeSelf);
		Assert.Null(GameObject.Find("fragments(Clone)"));
		Assert.False(Play.Get<nwCharacter>("CHARACTER_SYSTEM").cantMove);
	}

	[Fact]
	public void Stepped_on_again_before_the_fall_it_falls_apart_once()
	{
		// Stepping back on 0.3 s after leaving still leaves exactly one fragments clone.
		StepOn();
		Host.SetMouse(100f, 100f);
		Play.Tap("DPAD");
		Host.Run(0.3f);
		Host.SetMouse(220f, 220f);
		Play.Tap("DPAD");
		Host.Run(3f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(Transform)), t => t.name == "fragments(Clone)");
	}
}

public class LevelFlowRules
{
	[Fact]
	public void Skipping_the_intro_hands_over_at_once_and_the_character_moves_once_dropped()
	{
		Play.Fresh();
		Play.Level("lvl1_start", "Hello World", "lvl1_start&LVL_K_01");
		// After the skip, introScene is gone within 1.5 s. Two seconds later the character can
		// move and ends at (1, 0.5, 0).
		Play.Send("intro", "skipIntro");
		Host.Run(1.5f);
		Assert.Null(GameObject.Find("introScene"));
		Host.Run(2f);
		Host.SetMouse(220f, 220f);
		Play.Tap("DPAD");
		Assert.Equal(new Vector3(1f, 0.5f, 0f), Play.Find("CHARACTER_SYSTEM").transform.position);
	}

	[Fact]
	public void Skipping_after_the_fade_began_hands_over_only_once()
	{
		Play.Fresh();
		Play.Level("lvl1_start", "Hello World", "lvl1_start&LVL_K_01");
		Host.Run(2f);
		Play.Send("intro", "skipIntro");
		// The skip comes 2 s in. timeSubtract must land within 0.05 s of 1.1 s after the skip,
		// although 10 more seconds run.
		float handedOver = Time.timeSinceLevelLoad + 1.1f;
		Host.Run(10f);
		Assert.InRange(Play.Get<nwGUI>("USER INTERFACE").timeSubtract, handedOver - 0.05f, handedOver + 0.05f);
	}

	[Fact]
	public void Pause_stops_time_and_a_reload_starts_it_again()
	{
		Play.Fresh();
		Play.Level("LVL_K_01");
		Play.Get<nwGUI>("USER INTERFACE").pauseMenu2(true);
		Assert.True(Play.Find("PAUSE").activeSelf);
		float paused = Time.time;
		// While paused, Time.time stays put for a whole second. The reload clears PAUSE and time
		// moves again.
		Host.Run(1f);
		Assert.Equal(paused, Time.time);
		Play.Get<GAMEMANAGER>("GAMEMANAGER").reloadLevel();
		Host.Run(1f);
		Assert.Equal("LVL_K_01", Application.loadedLevelName);
		Assert.Null(GameObject.Find("PAUSE"));
		Assert.True(Time.time > paused + 0.9f);
	}

	[Theory]
	[InlineData(1, 1f)]
	[InlineData(0, 0f)]
	public void The_timer_counts_whole_seconds_and_shows_only_when_switched_on(int showTimer, float alpha)
	{
		Play.Fresh();
		PlayerPrefs.SetInt("SHOWTIMER", showTimer);
		Play.Level("LVL_K_01");
		// The level has run 2.5 s (0.5 from Play.Level plus 2) and the timer shows "2", whole
		// seconds only. Its alpha is 1 with SHOWTIMER 1 and 0 with SHOWTIMER 0.
		Host.Run(2f);
		UILabel timer = Play.Get<UILabel>("timer");
		Assert.Equal("2", timer.text);
		Assert.Equal(alpha, timer.alpha);
	}
}
