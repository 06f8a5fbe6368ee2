/*
 * Drives the menu scenes through the Game harness: each test starts a scene, usually after a setup
 * lambda that writes PlayerPrefs, then issues scripted taps, keys and waits and checks scene
 * changes, saved keys, shown objects and texts. The scenes hand choices to each other through
 * PlayerPrefs and LevelProps. The loader reads the load string set by the scene before it, and
 * keys such as comes_from, last_selected_level, FirstStartState and ContinueLoadingID carry
 * choices into the next scene. Several tests start a scene more than once, and each start is
 * expected to see only the prefs its own setup writes.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Writes each pair as an int pref. Passed as a Game.Start setup, it fills the store before the
	/// scene's checks run; with no pairs it writes nothing.
	/// </summary>
	static void Prefs(params (string key, int value)[] values)
	{
		foreach (var v in values) PlayerPrefs.SetInt(v.key, v.value);
	}

	[Fact]
	public void J01_Splash_plays_logos_fades_the_notices_and_loads_the_loader()
	{
		// With menu music on, the splash music plays at 0.3; the second start at the end checks
		// that music off gives 0.
		Game.Start("Splash", () => Prefs(("settings_sound_music_menu", 1)));
		Assert.Equal(0.3f, Game.Obj("SplashMusic").audio.volume);
		Assert.True(Game.Shown("Notice"));
		Assert.True(Game.Tex("LogoB").animation.isPlaying);
		// Timeline checked here: at 2.1 s the first notice's animation has stopped and Notice2 is
		// transparent. At 2.3 s the animation runs again and Notice2 is at half alpha. The scene
		// is still Splash at 4.1 s and has become loader_aml by 4.4 s.
		Game.Do("wait 2.1");
		Assert.False(Game.Tex("Notice").animation.isPlaying);
		Assert.Equal(0f, Game.Tex("Notice2").color.a);
		Game.Do("wait 0.2");
		Assert.True(Game.Tex("Notice").animation.isPlaying);
		Assert.Equal(0.5f, Game.Tex("Notice2").color.a);
		Game.Do("wait 1.8");
		Assert.Equal("Splash", Game.Scene);
		Game.Do("wait 0.3");
		Assert.Equal("loader_aml", Game.Scene);

		Game.Start("Splash", () => Prefs(("settings_sound_music_menu", 0)));
		Assert.Equal(0f, Game.Obj("SplashMusic").audio.volume);
	}

	[Fact]
	public void J02_Loader_shows_an_ad_and_a_tip_sets_quality_fills_the_bar_and_loads_the_target()
	{
		// The loader reads its target from LevelProps, so the load string is set in the setup
		// before the scene starts. settings_shadow 1 with no settings_aa key gives quality level
		// 2.
		Game.Start("loader", () => { LevelProps.setLoadString("SelectMenu"); Prefs(("settings_shadow", 1)); });
		Assert.StartsWith("ad_", Game.Tex("houseAd").texture.name);
		// The shown tip must equal the hint of one LoadingTips entry. Array.Find returns null when
		// none matches, and Contains then fails.
		Assert.Contains(Array.Find(LevelProps.LoadingTips, t => t.hint == Game.Text("visuals.tip")), LevelProps.LoadingTips);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		// A tap on the ad right after start opens nothing. After 0.6 s and the move of lpo, two
		// taps at the same spot open the store link exactly once.
		Game.Do("tap 450 440");
		Assert.Equal(0, Game.Count("[url]"));
		Game.Do("wait 0.6", "move lpo 0.5 0 0", "wait 0.1");
		Assert.Equal(238.5f, Game.Tex("status_bar").pixelInset.width);
		Game.Do("tap 450 440", "tap 450 440");
		Assert.Equal(1, Game.Count("[url] https://play.google.com"));
		// By 4.2 s in total, the loader has switched to the target scene named in LevelProps.
		Game.Do("wait 3.5");
		Assert.Equal("SelectMenu", Game.Scene);
	}

	[Fact]
	public void Loader_quality_level_comes_from_shadow_and_antialiasing()
	{
		// Each case is (shadow, aa, expected level), so the level behaves as shadow times two plus
		// aa. For example, shadow 1 with aa 0 gives 2, and shadow 0 with aa 1 gives 1.
		foreach (var (shadow, aa, level) in new[] { (1, 1, 3), (1, 0, 2), (0, 1, 1), (0, 0, 0) })
		{
			Game.Start("loader", () => Prefs(("settings_shadow", shadow), ("settings_aa", aa)));
			Assert.Equal(level, QualitySettings.GetQualityLevel());
		}
	}

	[Fact]
	public void Start_loader_seeds_first_start_keys_and_goes_to_the_main_menu()
	{
		// comes_from and AudioTimeStamp are seeded with non-zero values to show that this loader
		// resets them. The load string is SelectMenu to show that this loader ignores it.
		Game.Start("loader_aml", () => { LevelProps.setLoadString("SelectMenu"); Prefs(("comes_from", 1)); PlayerPrefs.SetFloat("AudioTimeStamp", 8f); });
		Assert.Equal(0, PlayerPrefs.GetInt("LoadHelpFirstStart"));
		Assert.Equal(3, PlayerPrefs.GetInt("CallHelpState"));
		Assert.Equal(0, PlayerPrefs.GetInt("comes_from"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("AudioTimeStamp"));
		// This loader ends in MainMenu after 4.7 s, whatever LevelProps holds.
		Game.Do("wait 4.7");
		Assert.Equal("MainMenu", Game.Scene);
	}

	[Fact]
	public void J03_Main_menu_seeds_settings_labels_the_version_and_answers_its_buttons()
	{
		// Started on empty prefs, the main menu writes 1 to every settings key below and 0 to
		// CallHelpState.
		Game.Start("MainMenu");
		foreach (string key in new[] { "settings_sound_effects", "settings_sound_music_menu", "settings_sound_music", "settings_shadow", "settings_aa", "settings_gameplay_ghost", "settings_gameplay_trail" })
			Assert.Equal(1, PlayerPrefs.GetInt(key));
		Assert.Equal(0, PlayerPrefs.GetInt("CallHelpState"));
		Assert.Equal("v. 1.3G", Game.Text("version"));
		Game.Do("tap DonationButton");
		Assert.Equal(1, Game.Count("[url] https://play.google.com"));
		// Credits hides the three main buttons while it is open, and its quit button brings them
		// back.
		Game.Do("tap CreditsButton");
		Assert.True(Game.Shown("CreditsDialog"));
		Assert.False(Game.Shown("StartButton") || Game.Shown("OptionsButton") || Game.Shown("CreditsButton"));
		Game.Do("tap CreditsDialogQuit");
		Assert.False(Game.Shown("CreditsDialog"));
		Assert.True(Game.Shown("StartButton"));
		// Start sets comes_from to 1, the key the main menu reads to choose its camera glide in
		// J05.
		Game.Do("tap StartButton");
		Assert.Equal(1, PlayerPrefs.GetInt("comes_from"));
		Assert.Equal("SelectMenu", Game.Scene);
	}

	[Fact]
	public void J04_Options_toggle_and_save_at_once_and_close_reloads_only_for_quality()
	{
		Game.Start("MainMenu");
		// Each toggle writes its pref at once, before the dialog closes.
		AudioSource music = Game.Obj("MusicNode").audio;
		Game.Do("tap OptionsButton");
		Assert.True(Game.Shown("OptionsDialog.soundFxActive"));
		Game.Do("tap OptionsDialog.soundFx");
		Assert.Equal(0, PlayerPrefs.GetInt("settings_sound_effects"));
		Assert.False(Game.Shown("OptionsDialog.soundFxActive"));
		// Two taps on a toggle return it to its first value, 1, and show the active marker again.
		Game.Do("tap OptionsDialog.ghost", "tap OptionsDialog.ghost");
		Assert.Equal(1, PlayerPrefs.GetInt("settings_gameplay_ghost"));
		Assert.True(Game.Shown("OptionsDialog.ghostActive"));
		// The menu music toggle stops and restarts the MusicNode source immediately.
		Game.Do("tap OptionsDialog.soundMusicMenu");
		Assert.False(music.isPlaying);
		Game.Do("tap OptionsDialog.soundMusicMenu");
		Assert.True(music.isPlaying);
		// Closing after sound and gameplay changes only hides the dialog and stays in MainMenu.
		Game.Do("tap OptionsDialog.close");
		Assert.False(Game.Shown("OptionsDialog.background"));
		Assert.True(Game.Shown("StartButton"));
		Assert.Equal("MainMenu", Game.Scene);

		// Changing antialiasing changes the quality level, so close reloads through the loader
		// with MainMenu as the target.
		Game.Do("tap OptionsButton", "tap OptionsDialog.aa");
		Assert.Equal(0, PlayerPrefs.GetInt("settings_aa"));
		Assert.False(Game.Shown("OptionsDialog.steerTypActive"));
		Game.Do("tap OptionsDialog.close");
		Assert.Equal("loader", Game.Scene);
		Assert.Equal("MainMenu", LevelProps.getLoadString());
	}

	[Fact]
	public void J05_Menu_camera_glides_from_the_selection_menu_and_stands_otherwise()
	{
		// With comes_from 1, the camera starts at z -20 and moves to -8 over about 2 s, ending
		// with a 10 degree pitch. With comes_from 0 it starts at -8.
		Game.Start("MainMenu", () => Prefs(("comes_from", 1)));
		Transform cam = Game.Obj("Main Camera").transform;
		Assert.Equal(-20f, cam.localPosition.z, 3);
		Game.Do("wait 1.5");
		float z = cam.localPosition.z;
		Assert.True(z > -20f && z < -8f);
		Game.Do("wait 0.6");
		Assert.Equal(-8f, cam.localPosition.z, 1);
		Assert.Equal(10f, cam.eulerAngles.x, 1);

		Game.Start("MainMenu", () => Prefs(("comes_from", 0)));
		Assert.Equal(-8f, Game.Obj("Main Camera").transform.localPosition.z, 3);
	}

	[Fact]
	public void J06_Menu_music_resumes_where_it_was_across_scenes()
	{
		// Menu music starts at the saved stamp of 5 s. After 2 s, Start saves about 7 before
		// leaving, and SelectMenu plays on from there at 0.2 instead of the main menu's 0.4.
		Game.Start("MainMenu", () => { Prefs(("settings_sound_music_menu", 1)); PlayerPrefs.SetFloat("AudioTimeStamp", 5f); });
		AudioSource music = Game.Obj("MusicNode").audio;
		Assert.True(music.isPlaying);
		Assert.Equal(0.4f, music.volume);
		Game.Do("wait 2", "tap StartButton");
		float saved = PlayerPrefs.GetFloat("AudioTimeStamp");
		Assert.InRange(saved, 7f, 7.1f);
		Assert.Equal("SelectMenu", Game.Scene);
		Game.Do("wait 0.1");
		music = Game.Obj("MusicNode").audio;
		Assert.Equal(0.2f, music.volume);
		Assert.InRange(music.time, saved, saved + 0.2f);

		// With menu music off, SelectMenu's music does not play.
		Game.Start("SelectMenu", () => Prefs(("settings_sound_music_menu", 0)));
		Assert.False(Game.Obj("MusicNode").audio.isPlaying);
	}

	[Fact]
	public void J07_Track_browser_wraps_and_shows_the_track_and_the_saved_results()
	{
		// Browsing wraps: from track 01, IterateDown goes to 15, and IterateUp from 15 goes back
		// to 01.
		Game.Start("SelectMenu", () => Prefs(("TrackID_15_hasBasicState", 2), ("TrackID_15_hasJunkState", 1), ("TrackID_15_hasInverseState", 3)));
		Assert.Equal("01", Game.Text("IterateText"));
		Game.Do("tap IterateDown");
		Assert.Equal("15", Game.Text("IterateText"));
		Assert.Equal("Challenging", Game.Text("propertyOut.OutDifficulty"));
		Assert.Equal(new Color(0.95f, 0.8f, 0.05f, 1f), Game.Obj("propertyOut.OutDifficulty").guiText.material.color);
		Assert.Equal("Cycle", Game.Text("propertyOut.OutTyp"));
		Assert.Equal("2", Game.Text("propertyOut.OutRounds"));
		Assert.Equal("02:13:470", Game.Text("propertyOut.OutTimeGold"));
		Assert.Equal("02:04:089", Game.Text("propertyOut.OutAutorTime"));
		Assert.Equal("1", Game.Text("propertyOut.OutConeGold"));
		Assert.Equal("9", Game.Text("propertyOut.OutConeBronze"));
		// Each star row shows the object whose index is the saved state minus one: basic 2 shows
		// StarsBasic1, junk 1 shows StarsJunk0 and inverse 3 shows StarsInverse2. State 0 shows
		// none.
		Assert.True(Game.Shown("StarsBasic1") && !Game.Shown("StarsBasic2"));
		Assert.True(Game.Shown("StarsJunk0") && !Game.Shown("StarsJunk1"));
		Assert.True(Game.Shown("StarsInverse2"));
		// Track 15 has no saved time, so the best-time field stays hidden.
		Assert.False(Game.Shown("propertyOut.OutPlayersBestTime"));
		Game.Do("tap IterateUp");
		Assert.Equal("01", Game.Text("IterateText"));
		// Track 01 shows 'none' for rounds, where track 15 showed 2.
		Assert.Equal("none", Game.Text("propertyOut.OutRounds"));
		Assert.False(Game.Shown("StarsBasic0"));

		// Track 1 has basic 3 and junk 1, so all three conditions are open. The caption cycles
		// every 3 s through Basic, Junk and Overrun and back to Basic, and the time fields follow
		// the caption's mode.
		Game.Start("SelectMenu", () => { Prefs(("TrackID_1_hasBasicState", 3), ("TrackID_1_hasJunkState", 1)); PlayerPrefs.SetFloat("TrackID_1_playersBestTime", 5.5f); PlayerPrefs.SetFloat("TrackID_1_playersSuccessTime", 5.6f); });
		Assert.Equal("00:05:500", Game.Text("propertyOut.OutPlayersBestTime"));
		// A stored playersBestTime is shown in the field and selects the AutorBeaten badge rather
		// than BestTime.
		Assert.True(Game.Shown("AutorBeaten") && !Game.Shown("BestTime"));
		Assert.Equal("Basic Conditions", Game.Text("propertyOut.OutConditionCaption"));
		Game.Do("wait 3");
		Assert.Equal("Junk Conditions", Game.Text("propertyOut.OutConditionCaption"));
		Assert.Equal("00:05:780", Game.Text("propertyOut.OutTimeGold"));
		Game.Do("wait 3");
		Assert.Equal("Overrun Conditions", Game.Text("propertyOut.OutConditionCaption"));
		Assert.Equal("00:09:000", Game.Text("propertyOut.OutTimeBronze"));
		Game.Do("wait 3.1");
		Assert.Equal("Basic Conditions", Game.Text("propertyOut.OutConditionCaption"));
	}

	[Fact]
	public void Best_time_badge_falls_back_to_the_success_time_and_locked_modes_are_skipped_in_the_conditions()
	{
		// With only a success time, the field shows that time and the BestTime badge. With no
		// grades saved, junk and overrun are locked, so after 3.1 s the caption is still Basic.
		Game.Start("SelectMenu", () => PlayerPrefs.SetFloat("TrackID_1_playersSuccessTime", 5.75f));
		Assert.Equal("00:05:750", Game.Text("propertyOut.OutPlayersBestTime"));
		Assert.True(Game.Shown("BestTime") && !Game.Shown("AutorBeaten"));
		Game.Do("wait 3.1");
		Assert.Equal("Basic Conditions", Game.Text("propertyOut.OutConditionCaption"));
	}

	[Fact]
	public void J08_Locks_show_the_first_locked_mode_and_replay_its_hint()
	{
		// last_selected_level 1 selects track 2, whose basic run needs a grade on track 1. With
		// none saved, only the first locked mode, the start, shows its lock and hint.
		Game.Start("SelectMenu", () => Prefs(("last_selected_level", 1)));
		Assert.False(Game.Tex("StartLevel").enabled);
		Assert.True(Game.Shown("lockGUI.DisabledStart") && Game.Shown("lockGUI.HintLockStart"));
		Assert.False(Game.Shown("lockGUI.DisabledJunk"));
		Animation hint = Game.Tex("lockGUI.HintLockStart").animation;
		Assert.True(hint.isPlaying);
		// The hint animation runs for about a second, and tapping the lock replays it.
		Game.Do("wait 1.1");
		Assert.False(hint.isPlaying);
		Game.Do("tap lockGUI.DisabledStart");
		Assert.True(hint.isPlaying);
		// Tapping the disabled start button leaves the scene unchanged.
		Game.Do("tap StartLevel");
		Assert.Equal("SelectMenu", Game.Scene);
	}

	[Fact]
	public void Lock_rules_follow_the_previous_basic_grade_and_this_tracks_grades()
	{
		// Each case is (grades, basic open, junk open, overrun open, lock shown) for track 2.
		// Basic needs track 1's basic grade of 1 or more. Junk opens with track 2's basic grade 2
		// but not 1. Overrun needs track 2's junk grade 1. Only the first locked mode in the order
		// start, junk, overrun shows its lock, and null means none.
		var cases = new[] {
			(new[] { ("TrackID_1_hasBasicState", 1) }, true, false, false, "lockGUI.DisabledJunk"),
			(new[] { ("TrackID_1_hasBasicState", 1), ("TrackID_2_hasBasicState", 1) }, true, false, false, "lockGUI.DisabledJunk"),
			(new[] { ("TrackID_1_hasBasicState", 0), ("TrackID_2_hasBasicState", 2) }, false, true, false, "lockGUI.DisabledStart"),
			(new[] { ("TrackID_1_hasBasicState", 3), ("TrackID_2_hasBasicState", 2), ("TrackID_2_hasJunkState", 1) }, true, true, true, null) };
		foreach (var (grades, basic, junk, overrun, lockShown) in cases)
		{
			Game.Start("SelectMenu", () => { Prefs(grades); Prefs(("last_selected_level", 1)); });
			Assert.Equal(basic, Game.Tex("StartLevel").enabled);
			Assert.Equal(junk, Game.Tex("StartJunkmode").enabled);
			Assert.Equal(overrun, Game.Tex("StartInversemode").enabled);
			foreach (string name in new[] { "lockGUI.DisabledStart", "lockGUI.DisabledJunk", "lockGUI.DisabledInverse" })
				Assert.Equal(name == lockShown, Game.Shown(name));
		}
		// Track 1, selected by default, has its basic run open with no grades at all.
		Game.Start("SelectMenu");
		Assert.True(Game.Tex("StartLevel").enabled);
		Assert.True(Game.Shown("lockGUI.DisabledJunk"));
	}

	[Fact]
	public void J09_Starting_a_track_goes_through_help_once_per_mode_and_back_returns_to_the_menu()
	{
		(string, int)[] open = { ("TrackID_3_hasBasicState", 3), ("TrackID_2_hasBasicState", 1), ("TrackID_3_hasJunkState", 1), ("last_selected_level", 2) };
		// open makes all three modes of track 3 available and selects it with last_selected_level
		// 2. Tapping a mode saves 3 as ContinueLoadingID and sets the mode flags and
		// FirstStartState, 2 for junk and 1 for basic. It then loads FirstStartHelp through the
		// loader.
		Game.Start("SelectMenu", () => Prefs(open));
		Game.Do("tap StartJunkmode");
		Assert.Equal(2, PlayerPrefs.GetInt("FirstStartState"));
		Assert.Equal(3, PlayerPrefs.GetInt("ContinueLoadingID"));
		Assert.Equal(1, PlayerPrefs.GetInt("StartAsJunkmode"));
		Assert.Equal(0, PlayerPrefs.GetInt("comes_from"));
		Assert.Equal(2, PlayerPrefs.GetInt("last_selected_level"));
		Assert.Equal("FirstStartHelp", LevelProps.getLoadString());
		Assert.Equal("loader", Game.Scene);

		// With FirstStartInverse present as 0, the overrun start skips the help, loads TrackID_3
		// directly and sets StartAsJunkmode to 0.
		Game.Start("SelectMenu", () => { Prefs(open); Prefs(("FirstStartInverse", 0)); });
		Game.Do("tap StartInversemode");
		Assert.Equal(1, PlayerPrefs.GetInt("StartAsInversemode"));
		Assert.Equal(0, PlayerPrefs.GetInt("StartAsJunkmode"));
		Assert.Equal("TrackID_3", LevelProps.getLoadString());
		Assert.Equal("loader", Game.Scene);

		Game.Start("SelectMenu", () => Prefs(open));
		Game.Do("tap StartLevel");
		Assert.Equal(1, PlayerPrefs.GetInt("FirstStartState"));
		Assert.Equal("FirstStartHelp", LevelProps.getLoadString());

		Game.Start("SelectMenu", () => Prefs(open));
		// Back saves the index currently shown, 3 after one IterateUp from 2, and sets comes_from
		// to 1 for the main menu.
		Game.Do("tap IterateUp", "tap BackButton");
		Assert.Equal(1, PlayerPrefs.GetInt("comes_from"));
		Assert.Equal(3, PlayerPrefs.GetInt("last_selected_level"));
		Assert.Equal("MainMenu", Game.Scene);

		Game.Start("SelectMenu");
		// Escape acts like the back button.
		Game.Do("key Escape");
		Assert.Equal("MainMenu", Game.Scene);
	}

	[Fact]
	public void J10_Statistics_show_junk_and_overrun_best_times_and_follow_the_selection()
	{
		// Times are shown as minutes, seconds and milliseconds, so 75.5 s becomes 01:15:500. A
		// missing key shows 'not available'.
		Game.Start("SelectMenu", () => { PlayerPrefs.SetFloat("TrackID_1_statisticsBestJunkGold", 75.5f); PlayerPrefs.SetFloat("TrackID_2_statisticsBestOverrunBronze", 8.25f); });
		Assert.Equal("01:15:500", Game.Text("JunkTimeGold"));
		Assert.Equal("not available", Game.Text("OverrunTimeBronze"));
		Game.Do("tap IterateUp");
		Assert.Equal("not available", Game.Text("JunkTimeGold"));
		Assert.Equal("00:08:250", Game.Text("OverrunTimeBronze"));

		// The panel and the text offsets sit at fixed pixel positions.
		Rect panel = Game.Tex("StatsPanel").pixelInset;
		Assert.Equal(new Rect(50, 120, 300, 120), panel);
		Assert.Equal(new Vector2(190, 200), Game.Obj("JunkTimeGold").guiText.pixelOffset);
		Assert.Equal(new Vector2(300, 200), Game.Obj("OverrunTimeGold").guiText.pixelOffset);
		Assert.Equal(new Vector2(300, 150), Game.Obj("OverrunTimeBronze").guiText.pixelOffset);
	}

	[Fact]
	public void J11_First_start_help_shows_the_mode_image_and_continues_to_the_track()
	{
		// FirstStartState 2 shows the junk image, and Continue loads the track named by
		// ContinueLoadingID, here TrackID_7.
		Game.Start("FirstStartHelp", () => Prefs(("FirstStartState", 2), ("ContinueLoadingID", 7)));
		Assert.True(Game.Shown("junk"));
		Assert.False(Game.Shown("basic") || Game.Shown("inverse"));
		Game.Do("tap Continue");
		Assert.Equal("TrackID_7", Game.Scene);

		// With FirstStartState 1 and no other keys, the scene leaves at once for the loader, aimed
		// at SelectMenu.
		Game.Start("FirstStartHelp", () => Prefs(("FirstStartState", 1)));
		Assert.Equal("loader", Game.Scene);
		Assert.Equal("SelectMenu", LevelProps.getLoadString());
	}

	[Fact]
	public void J12_Tutorial_steps_through_quick_help_and_leaves_for_the_main_menu()
	{
		// CallHelpState -1 opens the tutorial on the quick-help page, BaseHelp3, with only the
		// three answer buttons shown.
		Game.Start("Help", () => Prefs(("CallHelpState", -1)));
		Assert.True(Game.Shown("BaseHelp3") && Game.Shown("QuickYes") && Game.Shown("QuickNo") && Game.Shown("QuickMaybe"));
		Assert.False(Game.Shown("Next") || Game.Shown("Skip") || Game.Shown("Ok"));
		// Yes moves to the HUD pages. Further images appear 0.7 s after a page opens, and Ok hides
		// the previous page's images. Ok on the last page, captioned To Main Menu, sets
		// LoadHelpFirstStart to 1 and loads MainMenu.
		Game.Do("tap QuickYes");
		Assert.False(Game.Shown("BaseHelp3"));
		Assert.True(Game.Shown("HudHelp0") && Game.Shown("HudHelp1") && Game.Shown("Ok"));
		Assert.False(Game.Shown("QuickYes"));
		Game.Do("wait 0.7");
		Assert.True(Game.Shown("HudHelp2"));
		Game.Do("tap Ok");
		Assert.True(Game.Shown("HudHelp4"));
		Assert.False(Game.Shown("HudHelp1") || Game.Shown("HudHelp2"));
		Game.Do("tap Ok", "wait 0.7");
		Assert.True(Game.Shown("HudHelp3") && Game.Shown("HudHelp5"));
		Assert.Equal("To Main Menu", Game.Text("OkCaption"));
		Game.Do("tap Ok");
		Assert.Equal(1, PlayerPrefs.GetInt("LoadHelpFirstStart"));
		Assert.Equal("MainMenu", LevelProps.getLoadString());
		Assert.Equal("loader", Game.Scene);
	}

	[Fact]
	public void Tutorial_pages_show_their_buttons_and_quick_help_no_and_skip_leave()
	{
		// Without CallHelpState, the tutorial starts at BaseHelp0 with Next and Skip. Previous
		// appears from the second page, and the Next caption reads 'Last Step >' on BaseHelp2.
		Game.Start("Help");
		Assert.True(Game.Shown("BaseHelp0") && Game.Shown("Next") && Game.Shown("Skip"));
		Assert.False(Game.Shown("Previous") || Game.Shown("Ok") || Game.Shown("HudHelp0"));
		Game.Do("tap Next", "tap Next");
		Assert.True(Game.Shown("BaseHelp2") && Game.Shown("Previous"));
		Assert.Equal("Last Step >", Game.Text("NextCaption"));
		Game.Do("tap Previous");
		Assert.True(Game.Shown("BaseHelp1"));
		Assert.False(Game.Shown("BaseHelp2"));
		Assert.Equal("Next >", Game.Text("NextCaption"));
		// Skip marks the tutorial as seen and leaves through the loader.
		Game.Do("tap Skip");
		Assert.Equal(1, PlayerPrefs.GetInt("LoadHelpFirstStart"));
		Assert.Equal("loader", Game.Scene);

		// With the extra 1920, 1080 arguments to Game.Start, QuickNo targets MainMenu_HD instead
		// of MainMenu.
		Game.Start("Help", () => Prefs(("CallHelpState", -1)), 1920, 1080);
		Game.Do("tap QuickNo");
		Assert.Equal("MainMenu_HD", LevelProps.getLoadString());
	}
}
