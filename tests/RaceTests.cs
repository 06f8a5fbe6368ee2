/*
 * Runs tracks through the Game harness and checks the race rules: the four-second countdown, the
 * clock, grading and saving, failure reasons and their order, pause and restart, laps, cones, and
 * the junk, overrun and ghost setups. Race writes the mode flags and the sound setting before the
 * track scene starts. Level reads the LevelController from the current Player on each use, so it
 * always refers to the latest race. Finish turns seconds of driving into a total wait that covers
 * the countdown and the delay before the result dialog.
 */
using System;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>A track with sound effects and music on; mode 1 junk, 2 overrun.</summary>
	static void Race(int track, int mode = 0, Action setup = null)
	{
		// The scene name is built from the number, so track 5 loads TrackID_5. Mode values other
		// than 1 and 2 leave both flags at 0, which gives basic mode.
		Game.Start("TrackID_" + track, () =>
		{
			PlayerPrefs.SetInt("settings_sound_effects", 1);
			PlayerPrefs.SetInt("StartAsJunkmode", mode == 1 ? 1 : 0);
			PlayerPrefs.SetInt("StartAsInversemode", mode == 2 ? 1 : 0);
			if (setup != null) setup();
		});
	}

	/// <summary>
	/// It is looked up on every use, so after a new Race it returns the new scene's controller.
	/// </summary>
	static LevelController Level { get { return Game.Obj("Player").GetComponent<LevelController>(); } }

	/// <summary>Drives for that many seconds after the countdown, then crosses the finish.</summary>
	static void Finish(float seconds)
	{
		// The race clock starts 4 s after the scene. Finish(3) therefore waits 7 s before entering
		// the Finish trigger and 1.1 s more for the result dialog.
		Game.Do("wait " + (4 + seconds), "enter Finish", "wait 1.1");
	}

	[Fact]
	public void J13_Countdown_locks_the_throttle_and_the_clock_counts_down_from_bronze()
	{
		Race(1);
		// Track 1's clock starts at its 20 s bronze limit, counts down, and does not move during
		// the countdown.
		Assert.Equal("00:20:000", Game.Text("TimeField"));
		Assert.False(Game.Shown("counterDecals.texThree"));
		// The numerals appear one per second from 1 s. Go appears at about 4 s, and the drivetrain
		// is set to automatic then and not before.
		Game.Do("wait 1");
		Assert.True(Game.Shown("counterDecals.texThree"));
		Game.Do("wait 1");
		Assert.True(Game.Shown("counterDecals.texTwo") && !Game.Shown("counterDecals.texThree"));
		Game.Do("wait 1");
		Assert.True(Game.Shown("counterDecals.texOne"));
		Assert.False(Game.Obj("Player").GetComponent<Drivetrain>().automatic);
		Game.Do("wait 1.05");
		Assert.True(Game.Shown("counterDecals.texGo"));
		Assert.True(Game.Obj("Player").GetComponent<Drivetrain>().automatic);
		Game.Do("wait 1");
		Assert.Null(Game.Obj("counterDecals.texGo"));
		// At 5.05 s in total, the race has run about 1.05 s, so the clock reads 18.9x. Six cones
		// are allowed, and this track shows no lap counter.
		Assert.StartsWith("00:18:9", Game.Text("TimeField"));
		Assert.Equal("6", Game.Text("ConeCountField"));
		Assert.False(Game.Shown("circuit.LapCountText"));
		Game.Do("wait 5");
		// The clock colour warms as time runs down: red is 0.98 at 6.05 s of racing and 0.995 at
		// 6.65 s. At 15.65 s, about 4.35 s before the end, red is full and blue is 0.245.
		Assert.Equal(0.98f, Game.Obj("TimeField").guiText.material.color.r, 3);
		Game.Do("wait 0.6");
		Assert.Equal(0.995f, Game.Obj("TimeField").guiText.material.color.r, 3);
		Game.Do("wait 9");
		Color late = Game.Obj("TimeField").guiText.material.color;
		Assert.Equal(1f, late.r);
		Assert.Equal(0.245f, late.b, 3);
		// Restarted after the time ran out, a fraction just under a second shows as 999 milliseconds.
		Game.Do("wait 5.45", "tap failedMenu.ButtonRestart", "wait 7");
		Assert.Equal("00:16:999", Game.Text("TimeField"));
	}

	[Fact]
	public void J14_Finish_grades_saves_and_offers_exit_and_restart()
	{
		Race(1);
		Finish(3);
		// A 3 s run with no cones hit earns grade 3 and stores the run's time as both
		// playersBestTime and playersSuccessTime.
		LevelController level = Level;
		Assert.True(level.success);
		Assert.Equal(3, level.gradeValue);
		Assert.True(Game.Shown("successMenu.Base") && Game.Shown("successMenu.BasicStarActive3"));
		Assert.Equal("00:03:0", Game.Text("successMenu.currentSuccessTime").Substring(0, 7));
		Assert.Equal(3, PlayerPrefs.GetInt("TrackID_1_hasBasicState"));
		Assert.Equal(level.successTime, PlayerPrefs.GetFloat("TrackID_1_playersBestTime"));
		Assert.Equal(level.successTime, PlayerPrefs.GetFloat("TrackID_1_playersSuccessTime"));
		Assert.False(Game.Shown("successMenu.AutorOverlay"));
		// The author-time overlay appears about 2.2 s after the dialog, and the gold line is
		// logged once.
		Game.Do("wait 2.2");
		Assert.True(Game.Shown("successMenu.AutorOverlay") && Game.Shown("successMenu.AutorBeaten"));
		Assert.Equal(1, Game.Count("Grade: Gold"));
		// Restart reloads the same track, so the scene log for TrackID_1 reaches 2.
		Game.Do("tap successMenu.ButtonRestart");
		Assert.Equal(2, Game.Count("[scene] TrackID_1"));

		// In junk mode, 5.9 s earns silver. Only the junk grade and the junk silver statistic are
		// written; the basic keys are not.
		Race(1, 1);
		Finish(5.9f);
		Assert.Equal(2, Level.gradeValue);
		Assert.Equal(Level.successTime, PlayerPrefs.GetFloat("TrackID_1_statisticsBestJunkSilver"));
		Assert.Equal(2, PlayerPrefs.GetInt("TrackID_1_hasJunkState"));
		Assert.False(PlayerPrefs.HasKey("TrackID_1_hasBasicState"));
		// Exit returns to SelectMenu through the loader and clears the junk flag.
		Game.Do("tap successMenu.ButtonExit");
		Assert.Equal("loader", Game.Scene);
		Assert.Equal("SelectMenu", LevelProps.getLoadString());
		Assert.Equal(0, PlayerPrefs.GetInt("StartAsJunkmode"));
	}

	[Fact]
	public void Star_animations_start_once_when_the_success_dialog_shows()
	{
		Race(1);
		Finish(3);
		// The first star's animation starts within 0.3 s of the dialog and has ended by 1.4 s. The
		// author overlay's animation starts by 2.2 s and ends within the next second.
		Animation star = Game.Tex("successMenu.BasicStarActive1").animation;
		Game.Do("wait 0.3");
		Assert.True(star.isPlaying);
		Game.Do("wait 1.1");
		Assert.False(star.isPlaying);
		Game.Do("wait 0.8");
		Animation overlay = Game.Tex("successMenu.AutorOverlay").animation;
		Assert.True(overlay.isPlaying);
		Game.Do("wait 1");
		Assert.False(overlay.isPlaying);
	}

	[Fact]
	public void Grades_follow_each_modes_times_cones_and_overruns()
	{
		// On track 1 in basic mode, 3 s with no cones is gold. One cone or 6.2 s costs one grade,
		// and four cones or 7 s cost two.
		Race(1);
		Game.Do("hit Cone1");
		Finish(3);
		Assert.Equal(2, Level.gradeValue);

		Race(1);
		Finish(6.2f);
		Assert.Equal(2, Level.gradeValue);

		Race(1);
		Game.Do("hit Cone1", "hit Cone2", "hit Cone3", "hit Cone4");
		Finish(3);
		Assert.Equal(1, Level.gradeValue);

		Race(1);
		Finish(7);
		Assert.Equal(1, Level.gradeValue);

		// Overrun gold needs both toilets of OverrunTotal 2. One toilet gives silver at 3 s and
		// bronze at 7.5 s. None gives grade 0, which writes no grade key.
		Race(1, 2);
		Game.Do("enter Toilet1", "enter Toilet2");
		Finish(3);
		Assert.Equal(3, Level.gradeValue);

		Race(1, 2);
		Game.Do("enter Toilet1");
		Finish(3);
		Assert.Equal(2, Level.gradeValue);
		Assert.Equal(Level.successTime, PlayerPrefs.GetFloat("TrackID_1_statisticsBestOverrunSilver"));

		Race(1, 2);
		Game.Do("enter Toilet1");
		Finish(7.5f);
		Assert.Equal(1, Level.gradeValue);

		Race(1, 2);
		Finish(3);
		Assert.Equal(0, Level.gradeValue);
		Assert.False(PlayerPrefs.HasKey("TrackID_1_hasInverseState"));
	}

	[Fact]
	public void Saving_keeps_the_higher_grade_and_the_faster_times()
	{
		// A lower grade leaves a saved 3 in place, and this 6 s run writes no playersBestTime.
		Race(1, 0, () => { PlayerPrefs.SetInt("TrackID_1_hasBasicState", 3); PlayerPrefs.SetFloat("TrackID_1_playersSuccessTime", 2f); });
		Finish(6);
		Assert.Equal(2, Level.gradeValue);
		Assert.Equal(3, PlayerPrefs.GetInt("TrackID_1_hasBasicState"));
		Assert.False(PlayerPrefs.HasKey("TrackID_1_playersBestTime"));

		// A saved success time of 2 s is kept over the 3 s run, while playersBestTime, absent
		// before, takes the new time.
		Race(1, 0, () => PlayerPrefs.SetFloat("TrackID_1_playersSuccessTime", 2f));
		Finish(3);
		Assert.Equal(2f, PlayerPrefs.GetFloat("TrackID_1_playersSuccessTime"));
		Assert.Equal(Level.successTime, PlayerPrefs.GetFloat("TrackID_1_playersBestTime"));

		// A saved best time of 2 s is kept over the 3 s run.
		Race(1, 0, () => PlayerPrefs.SetFloat("TrackID_1_playersBestTime", 2f));
		Finish(3);
		Assert.Equal(2f, PlayerPrefs.GetFloat("TrackID_1_playersBestTime"));

		// A 5.8 s run still earns gold but writes only the success time, whereas the 3 s runs
		// above also wrote playersBestTime.
		Race(1);
		Finish(5.8f);
		Assert.Equal(3, Level.gradeValue);
		Assert.False(PlayerPrefs.HasKey("TrackID_1_playersBestTime"));
		Assert.Equal(Level.successTime, PlayerPrefs.GetFloat("TrackID_1_playersSuccessTime"));
	}

	[Fact]
	public void J15_Too_many_cones_fail_the_race_stop_the_car_and_offer_exit()
	{
		// Six cone hits after the start fail the race at once and disable the car's controller.
		// The failure dialog appears between 0.5 s and 1.1 s later, and the body's drag keeps
		// rising in the meantime.
		Race(1);
		Game.Do("wait 4.5");
		for (int i = 1; i <= 6; i++) Game.Do("hit Cone" + i);
		LevelController level = Level;
		Assert.True(level.failed);
		Assert.False(Game.Obj("Player").GetComponent<AxisCarController>().enabled);
		Game.Do("wait 0.5");
		Assert.False(Game.Shown("failedMenu.Base"));
		float drag = Game.Obj("Player").rigidbody.drag;
		Assert.True(drag > 0);
		Game.Do("wait 0.6");
		Assert.True(Game.Shown("failedMenu.Base"));
		Assert.Equal("You hit too many cones.", Game.Text("failedMenu.TextFieldReason"));
		Assert.Equal(new Color(0.95f, 0.80f, 0.05f, 1.0f), Game.Obj("failedMenu.TextFieldReason").guiText.material.color);
		Assert.True(Game.Obj("Player").rigidbody.drag > drag);
		Game.Do("tap failedMenu.ButtonExit");
		Assert.Equal("loader", Game.Scene);
		Assert.Equal("SelectMenu", LevelProps.getLoadString());
	}

	[Fact]
	public void Failure_reasons_come_in_the_codes_order()
	{
		// When failures coincide, the reason follows a fixed order: falling below is reported over
		// too many cones.
		Race(1);
		Game.Do("wait 4.5", "move Player 0 -11 0");
		for (int i = 1; i <= 6; i++) Game.Do("hit Cone" + i);
		Game.Do("wait 1.1");
		Assert.Equal("You fell down.", Game.Text("failedMenu.TextFieldReason"));

		// With no finish, the 20 s clock runs out 24 s after the start. By 25.2 s the message is
		// up in its own orange colour.
		Race(1);
		Game.Do("wait 25.2");
		Assert.Equal("Time is up.", Game.Text("failedMenu.TextFieldReason"));
		Assert.Equal(new Color(1.0f, 0.465f, 0.0f, 1.0f), Game.Obj("failedMenu.TextFieldReason").guiText.material.color);

		// On circuit track 5 the clock also runs out, here within the 300 s wait after the first
		// checkpoint.
		Race(5);
		Game.Do("wait 4.1", "exit CheckpointFinish", "wait 300", "wait 1.1");
		Assert.Equal("Time is up.", Game.Text("failedMenu.TextFieldReason"));

		// Losing the junk link while all wheels are off the ground is reported as turning over,
		// not as losing the junk.
		Race(1, 1);
		Game.Do("wait 4.5", "break JunkLink");
		foreach (string wheel in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" }) Game.Do("set " + wheel + " Wheel.onGroundDown false");
		Game.Do("wait 1.1");
		Assert.Equal("Your car has turned over.", Game.Text("failedMenu.TextFieldReason"));
	}

	[Fact]
	public void J16_Pause_stops_time_and_sound_and_hides_the_hud_until_resumed()
	{
		// Pausing sets the time scale and the listener volume to 0 and removes the pause button,
		// so the clock text stays the same across a 1 s wait.
		Race(1);
		Game.Do("wait 5", "tap CallPauseDialog");
		Assert.True(Game.Shown("pauseMenu.Base") && Game.Shown("pauseMenu.ButtonResume"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Null(Game.Obj("CallPauseDialog"));
		string clock = Game.Text("TimeField");
		Game.Do("wait 1");
		Assert.Equal(clock, Game.Text("TimeField"));
		Game.Do("tap pauseMenu.ButtonResume");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(Game.Shown("pauseMenu.Base"));
		Assert.True(Game.Shown("CallPauseDialog"));
		Game.Do("key P");
		Assert.True(Game.Shown("pauseMenu.Base"));
		// Exiting from pause restores time scale 1 as it leaves for the loader.
		Game.Do("tap pauseMenu.ButtonExit");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("loader", Game.Scene);
		Assert.Equal("SelectMenu", LevelProps.getLoadString());

		Race(1);
		// Restart is ignored during the countdown, so only the first load is counted. After 5.2 s,
		// both the button and the R key reload the track.
		Game.Do("tap CallRestart");
		Assert.Equal(1, Game.Count("[scene] TrackID_1"));
		Game.Do("wait 5.2", "tap CallRestart");
		Assert.Equal(2, Game.Count("[scene] TrackID_1"));
		Game.Do("wait 5.2", "key R");
		Assert.Equal(3, Game.Count("[scene] TrackID_1"));
	}

	[Fact]
	public void J17_Circuit_counts_laps_through_the_checkpoints_in_turn()
	{
		// Track 5 is a two-lap circuit where only the next checkpoint exists. CheckpointA is
		// missing until CheckpointFinish is passed, and each checkpoint is removed once passed.
		// The first pass of Finish starts lap 0, shown as '1 2'. After A and B, Finish counts a
		// lap, and the second full round sets success.
		Race(5);
		Assert.Null(Game.Obj("CheckpointA"));
		Game.Do("wait 4.1", "exit CheckpointFinish", "wait 0.1");
		Assert.Equal(0, Level.lap);
		Assert.Null(Game.Obj("CheckpointFinish"));
		Assert.Equal("1 2", Game.Text("circuit.LapCountText"));
		Game.Do("exit CheckpointA", "wait 0.1", "exit CheckpointB", "wait 0.1");
		Assert.Null(Game.Obj("CheckpointA"));
		Game.Do("exit CheckpointFinish", "wait 0.1");
		Assert.Equal(1, Level.lap);
		Assert.Equal("2 2", Game.Text("circuit.LapCountText"));
		Assert.False(Level.success);
		Game.Do("exit CheckpointA", "wait 0.1", "exit CheckpointB", "wait 0.1", "exit CheckpointFinish", "wait 0.1");
		Assert.True(Level.success);
	}

	[Fact]
	public void J18_Cones_count_push_up_and_end_by_their_termination_mode()
	{
		// Hitting the same cone twice counts once. A hit cone is pushed up at 2.5 and moved to
		// layer 11, and the counter of six allowed cones falls to 5.
		Race(1);
		Game.Do("wait 4.5", "hit Cone1", "hit Cone1");
		Assert.Equal(1, Level.ConesHitted);
		Assert.Equal(2.5f, Game.Obj("Cone1").rigidbody.velocity.y);
		Assert.Equal(11, Game.Obj("Cone1").layer);
		Assert.Equal("5", Game.Text("ConeCountField"));
		Assert.Equal(new Color(0.980f, 0.920f, 0.385f, 1.0f), Game.Obj("ConeCountField").guiText.material.color);
		// The counter colour changes with the cones left: a yellow tone at 5, orange at 2 and red
		// at 1.
		Game.Do("hit Cone2", "hit Cone3", "hit Cone4");
		Assert.Equal("2", Game.Text("ConeCountField"));
		Assert.Equal(new Color(0.995f, 0.420f, 0.205f, 1.0f), Game.Obj("ConeCountField").guiText.material.color);
		Game.Do("hit Cone5");
		Assert.Equal(new Color(1.0f, 0.0f, 0.245f, 1.0f), Game.Obj("ConeCountField").guiText.material.color);
		// Cones end in different ways once stopped. Cone2 and Cone4 lose their collider and become
		// kinematic, Cone3 is destroyed at rest, and Cone1 is destroyed after about 3 s.
		Game.Do("set Cone2 Rigidbody.velocity 0,0,0", "set Cone3 Rigidbody.velocity 0,0,0", "wait 0.1");
		Assert.Null(Game.Obj("Cone2").collider);
		Assert.True(Game.Obj("Cone2").rigidbody.isKinematic);
		Assert.Null(Game.Obj("Cone3"));
		Assert.NotNull(Game.Obj("Cone1"));
		Game.Do("wait 3");
		Assert.Null(Game.Obj("Cone1"));
		Assert.Null(Game.Obj("Cone4").collider);
		Assert.True(Game.Obj("Cone4").rigidbody.isKinematic);
	}

	[Fact]
	public void Cones_ignore_what_is_not_the_chassis_and_fall_away()
	{
		// Only the chassis counts: contact with the Player's own collider adds no hit. A hit cone
		// that falls to y -201 is destroyed.
		Race(1);
		Engine.Collide(Game.Obj("Cone1"), Game.Obj("Player").collider);
		Game.Do("wait 0.1", "hit Cone2", "move Cone2 0 -201 0", "wait 0.1");
		Assert.Equal(1, Level.ConesHitted);
		Assert.Null(Game.Obj("Cone2"));
	}

	[Fact]
	public void J19_Junk_mode_sets_up_the_car_the_link_and_the_camera()
	{
		// Junk mode on track 14 sets the steering times, turns TCS off, and sets the inertia and
		// helper strengths. It hangs the junk on a 7500 hinge, uses camera mode 3 of 3 and removes
		// the overrun group.
		Race(14, 1);
		GameObject car = Game.Obj("Player");
		Assert.Equal(0.5f, car.GetComponent<AxisCarController>().steerTime);
		Assert.Equal(0.35f, car.GetComponent<AxisCarController>().steerReleaseTime);
		Assert.Equal(0f, car.GetComponent<AxisCarController>().steerCorrectionFactor);
		Assert.False(car.GetComponent<AxisCarController>().TCS);
		Assert.Equal(1.5f, car.GetComponent<CarDynamics>().inertiaFactor);
		Assert.Equal(0.75f, car.GetComponent<Arcader>().torqueHelperStrength);
		Assert.Equal(0.3f, car.GetComponent<Arcader>().gripHelperStrength);
		Assert.Equal(7500f, Game.Obj("JunkLink").hingeJoint.breakForce);
		Assert.Equal(7500f, Game.Obj("JunkLink").hingeJoint.breakTorque);
		Assert.Equal(1, Game.Count("CamMode:3/3"));
		Assert.Null(Game.Obj("OverrunGroup"));
		// Breaking the link after the start fails the race with its own reason.
		Game.Do("wait 4.5", "break JunkLink", "wait 1.1");
		Assert.True(Level.failed);
		Assert.Equal("You have lost the junk.", Game.Text("failedMenu.TextFieldReason"));
	}

	[Fact]
	public void Junk_link_strength_follows_the_track_type_and_other_modes_drop_the_junk()
	{
		// The hinge strength depends on the track: 5500 on track 5 and 2500 on track 1.
		Race(5, 1);
		Assert.Equal(5500f, Game.Obj("JunkLink").hingeJoint.breakForce);
		Race(1, 1);
		Assert.Equal(2500f, Game.Obj("JunkLink").hingeJoint.breakForce);
		Game.Do("wait 4.5");
		// Wheels off the ground while the car still moves at 5 do not fail the race within 0.1 s.
		foreach (string wheel in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" }) Game.Do("set " + wheel + " Wheel.onGroundDown false");
		Game.Do("set Player Rigidbody.velocity 0,0,5", "wait 0.1");
		Assert.False(Level.failed);
		// Basic mode removes the junk and its link and uses camera mode 1 of 3, so a later break
		// command has no effect.
		Race(1);
		Assert.Null(Game.Obj("JunkLink"));
		Assert.Null(Game.Obj("Junk"));
		Assert.Equal(1, Game.Count("CamMode:1/3"));
		Game.Do("wait 4.5", "break JunkLink", "wait 0.1");
		Assert.False(Level.failed);
	}

	[Fact]
	public void J20_Overrun_mode_counts_runs_over_pops_the_pieces_and_removes_the_group()
	{
		// Track 1 has two overrun targets. Entering the same one twice counts once and sets the
		// readout to '1 2'.
		Race(1, 2);
		Assert.Equal(2, Level.OverrunTotal);
		Game.Do("wait 4.5", "enter Toilet1", "enter Toilet1");
		Assert.Equal(1, Level.Overrun);
		Assert.Equal("1 2", Game.Text("OverrunValue"));
		Assert.Equal(0f, Game.Obj("Toilet1Piece1").rigidbody.velocity.y);
		// 0.7 s after the run-over, the pieces are launched upward at 5. The affected pieces gain
		// gravity and move to layer 15, while Toilet1Piece0 does not. The whole Overrun1 object is
		// removed between 2.6 s and 2.7 s.
		Game.Do("wait 0.7");
		Assert.Equal(5f, Game.Obj("Toilet1Piece1").rigidbody.velocity.y);
		Assert.True(Game.Obj("Toilet1Piece2").rigidbody.useGravity);
		Assert.Equal(15, Game.Obj("Toilet1Piece2").layer);
		Assert.False(Game.Obj("Toilet1Piece0").rigidbody.useGravity);
		Game.Do("wait 1.9");
		Assert.NotNull(Game.Obj("Overrun1"));
		Game.Do("wait 0.1");
		Assert.Null(Game.Obj("Overrun1"));

		// On track 5, Toilet2 appears only after a full lap and then counts like the others.
		Race(5, 2);
		Assert.Null(Game.Obj("Toilet2"));
		Game.Do("wait 4.1", "exit CheckpointFinish", "exit CheckpointA", "exit CheckpointB", "exit CheckpointFinish", "wait 0.1");
		Assert.NotNull(Game.Obj("Toilet2"));
		Game.Do("enter Toilet2");
		Assert.Equal(1, Level.Overrun);

		// Other modes remove the overrun group and its readout.
		Race(1);
		Assert.Null(Game.Obj("OverrunGroup"));
		Assert.Null(Game.Obj("OverrunValue"));
	}

	[Fact]
	public void J21_Race_sounds_tick_the_countdown_and_play_the_result_once()
	{
		// The race music loops at 0.45. Each countdown numeral plays the tick at pitch 0.5, and Go
		// plays it at pitch 1.
		Race(1, 0, () => PlayerPrefs.SetInt("settings_sound_music", 1));
		AudioSource music = Game.Obj("Music").audio;
		Assert.True(music.loop);
		Assert.Equal(0.45f, music.volume);
		Game.Do("wait 3.1");
		Assert.Equal(3, Game.Count("one shot tick on tick at volume 0.8, pitch 0.5"));
		Game.Do("wait 1");
		Assert.Equal(1, Game.Count("one shot tick on tick at volume 0.8, pitch 1"));
		// On finishing, success plays once, along with three star sounds for this gold. The music
		// drops to 0, and the bonus sound follows about a second later.
		Game.Do("wait 3", "enter Finish", "wait 2");
		Assert.Equal(1, Game.Count("one shot success"));
		Assert.Equal(3, Game.Count("one shot star"));
		Assert.Equal(0, Game.Count("one shot bonus"));
		Assert.Equal(0f, music.volume);
		Game.Do("wait 1");
		Assert.Equal(1, Game.Count("one shot bonus"));
		Assert.Equal(1, Game.Count("one shot success"));

		// A run that times out at 24 s plays the fail sound once.
		Race(1);
		Game.Do("wait 24.1", "wait 2");
		Assert.Equal(1, Game.Count("one shot fail"));

		// With effects and music off, the audio objects are removed and nothing plays.
		Race(1, 0, () => { PlayerPrefs.SetInt("settings_sound_effects", 0); PlayerPrefs.SetInt("settings_sound_music", 0); });
		Assert.Null(Game.Obj("LevelAudio"));
		Assert.Null(Game.Obj("Music"));
		Game.Do("wait 5");
		Assert.Equal(0, Game.Count("one shot"));
	}

	[Fact]
	public void J22_Ghost_plays_its_clips_and_fades_in_only_in_basic_mode()
	{
		// In basic mode with the ghost on, its body and wheels play their clips and share one
		// material named ghost. The material starts black and stays black until 3.9 s. It is
		// partly faded in at 6.5 s and reaches its final colour at half alpha by 9.5 s.
		Race(1, 0, () => { PlayerPrefs.SetInt("settings_gameplay_ghost", 1); PlayerPrefs.SetInt("settings_gameplay_trail", 1); });
		GameObject body = Game.Obj("ghost_body");
		Assert.True(body.animation.isPlaying);
		Assert.True(Game.Obj("ghost_wheel_back_right").animation.isPlaying);
		Material ghost = body.renderer.material;
		Assert.Equal("ghost", ghost.name);
		Assert.Same(ghost, Game.Obj("ghost_wheel_front_left").renderer.material);
		Assert.Equal(Color.black, ghost.color);
		Assert.NotNull(Game.Obj("GhostTrail"));
		Game.Do("wait 3.9");
		Assert.Equal(Color.black, ghost.color);
		Game.Do("wait 2.6");
		Assert.InRange(ghost.color.a, 0.2f, 0.3f);
		Game.Do("wait 3");
		Assert.Equal(new Color(0.08627f, 0.23529f, 0.39216f, 0.5f), ghost.color);

		// The trail exists only when settings_gameplay_trail is on.
		Race(1, 0, () => PlayerPrefs.SetInt("settings_gameplay_ghost", 1));
		Assert.NotNull(Game.Obj("ghost_body"));
		Assert.Null(Game.Obj("GhostTrail"));

		// Junk mode removes the ghost even when it is enabled, and with the ghost setting off the
		// body is gone.
		Race(1, 1, () => PlayerPrefs.SetInt("settings_gameplay_ghost", 1));
		Assert.Null(Game.Obj("Ghost"));
		Race(1);
		Assert.Null(Game.Obj("ghost_body"));
	}
}
