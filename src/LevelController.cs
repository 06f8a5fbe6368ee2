/*
 * Runs one race attempt on a track. Start reads the track's time and cone limits from
 * LevelProps.Stats and the mode flags from PlayerPrefs, sets up the car and HUD, and starts the
 * countdown. After StartDelay seconds, each Update counts down from the bronze time, follows the
 * finish zone or the lap checkpoints, and sets failed or success. Either outcome slows the car
 * with addDrag and shows a dialog once WaitBeforDialog finishes. On success, SuccessGrade turns
 * time, cones and overrun counts into a star grade, SaveStats stores it, and HideSuccessDialog and
 * RankStarAnim display it.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Start reads Drivetrain from PlayerCar, but in junk mode it looks up CarDynamics,
/// AxisCarController and Arcader among this object's own children. The flags callDialog, pause,
/// failed and success are shared by Update and the coroutines, and they decide which input and
/// which dialog are live in a given frame.
/// </summary>
public class LevelController : MonoBehaviour
{
	/// <summary>
	/// TrackID is 1-based. Every LevelProps.Stats lookup uses TrackID-1, while the PlayerPrefs keys
	/// in SaveStats use TrackID itself.
	/// </summary>
	public int TrackID;
	public GameObject PlayerCar;
	/// <summary>
	/// Used only on one-way tracks, where its TriggerZone_Finish.isFinised decides success. If it
	/// is null there, Start logs an error and sends the game to the main menu through the loader
	/// scene.
	/// </summary>
	public GameObject FinishZone;
	
	[System.Serializable]
	public class Circuit
	{
		public int Laps;
		public GUIText LapCountText;
		public GUITexture LapCountField;
		public GameObject checkpointFinish;
		public GameObject checkpointA;
		public GameObject checkpointB;
	}
	
	public Circuit circuit;
	
	/// <summary>
	/// These times are in seconds of race clock. The bronze time is also where the on-screen
	/// countdown starts, so using it all up without finishing fails the run.
	/// </summary>
	private float timeGold;
	private float timeSilver;
	private float timeBronze;
	[HideInInspector]public float successTime;
	/// <summary>
	/// The run fails once ConesHitted &gt; conesBronze-1, that is, on reaching conesBronze cones.
	/// For example, with conesBronze 5 the fifth cone fails the run.
	/// </summary>
	private int conesBronze;
	private int conesSilver;
	private int conesGold;
	
	[System.Serializable]
	public class CounterDecals
	{
	public GUITexture texOne;
	public GUITexture texTwo;
	public GUITexture texThree;
	public GUITexture texGo;
	}
	
	public CounterDecals counterDecals;
	/// <summary>
	/// If the car's local y drops to this value or below, the run fails with the "You fell down."
	/// reason.
	/// </summary>
	public int MinLevelDepth = -10;
	/// <summary>
	/// Delay in seconds between the car being stopped and the failed or success dialog appearing. A
	/// value of zero or less shows the dialog on the next frame.
	/// </summary>
	public float waitDialogTime = 1.0f;
	public GUIText TimeField;
	public GUIText ConeCountField;
	
	[System.Serializable]
	public class TouchButton
	{
		public GUITexture texture;
	}
	
	/// <summary>
	/// The pause button works only while its texture is enabled. The restart button's texture stays
	/// disabled until Countdown ends.
	/// </summary>
	public TouchButton CallPauseDialog;
	public TouchButton CallRestart;
	
	[System.Serializable]
	public class PauseMenu
	{
		public GUITexture Base;
		public GUITexture ButtonResume;
		public GUIText ButtonResumeCaption;
		public GUITexture ButtonExit;
		public GUIText ButtonExitCaption;
	}
	
	public PauseMenu pauseMenu;
	
	[System.Serializable]
	public class FailedMenu
	{
		public GUITexture Base;
		public GUITexture ButtonRestart;
		public GUIText ButtonRestartCaption;
		public GUITexture ButtonExit;
		public GUIText ButtonExitCaption;
		public GUIText TextFieldReason;
	}
	
	public FailedMenu failedMenu;
	
	[System.Serializable]
	public class SuccessMenu
	{
		public GUITexture Base;
		public GUITexture ButtonRestart;
		public GUIText ButtonRestartCaption;
		public GUITexture ButtonExit;
		public GUIText ButtonExitCaption;
		public GUITexture BasicStarActive1;
		public GUITexture BasicStarActive2;
		public GUITexture BasicStarActive3;
		public GUITexture JunkStarActive1;
		public GUITexture JunkStarActive2;
		public GUITexture JunkStarActive3;
		public GUITexture InverseStarActive1;
		public GUITexture InverseStarActive2;
		public GUITexture InverseStarActive3;
		public GUITexture StarInActive1;
		public GUITexture StarInActive2;
		public GUITexture StarInActive3;
		public GUITexture AutorBeaten;
		public GUITexture AutorOverlay;
		public GUIText currentSuccessTime;
		/// <summary>
		/// Playback speed written into the rankStar_anim1 state of each star before RankStarAnim
		/// plays it.
		/// </summary>
		public float StarsAnimSpeed = 1.0f;
	}
	
	public SuccessMenu successMenu;
	
	
	/// <summary>
	/// Objects deactivated by HideGUI while any dialog is up. Null entries are skipped.
	/// </summary>
	public GameObject[] HideOnDialog;
	
	/// <summary>
	/// Destroyed by ManageStartMode unless junk mode is active.
	/// </summary>
	public GameObject[] JunkmodeObjectGroup;
	
	public GameObject OverrunGroup;
	public GameObject[] OverrunOutput;// 0 = Value | 1 = Title
	
	/// <summary>
	/// Set true on the first frame the success dialog shows. Update reads it just before setting
	/// it, so the star animation starts only once.
	/// </summary>
	[HideInInspector]public bool saveStatistic;
	
	/// <summary>
	/// Holds Time.time at the end of Start. The race clock is Time.time - timeActivated -
	/// StartDelay, and the drivetrain switches to automatic only once more than StartDelay seconds
	/// have passed.
	/// </summary>
	[HideInInspector]public float timeActivated;
	[HideInInspector]public int StartDelay = 4;
	private float timeLeft;
	private int timeLeftRounded;
	/// <summary>
	/// Recomputed every Update while the race runs, to fill TimeField.
	/// </summary>
	private float timeLeftMinutes;
	private float timeLeftSeconds;
	private float timeLeftMilliseconds;
	
	/// <summary>
	/// Once either flag is set, the race branch of Update stops running, and each outcome check
	/// also requires the other flag to be false.
	/// </summary>
	[HideInInspector]public bool failed;
	[HideInInspector]public bool success;
	/// <summary>
	/// Set only together with callDialog. Cleared by the resume button.
	/// </summary>
	private bool pause;
	private bool callDialog;
	/// <summary>
	/// Ensures the first matching failure reason is kept.
	/// </summary>
	private bool reasonIsOut;
	/// <summary>
	/// Ranges 0 to 3 and is set by SuccessGrade. If no grade branch matches, the value is left
	/// unchanged.
	/// </summary>
	[HideInInspector]public int gradeValue;
	/// <summary>
	/// Limits SaveStats to one call per scene load.
	/// </summary>
	private bool alreadedSaved;
	/// <summary>
	/// Update keeps the failed or success dialog hidden until WaitBeforDialog sets this flag.
	/// </summary>
	private bool waitBeforeDialog;
	/// <summary>
	/// Ensures SuccessGrade runs only on the first success frame.
	/// </summary>
	private bool calculateGrade;
	
	/// <summary>
	/// True selects the lap and checkpoint logic in Update, and false selects the finish-zone
	/// logic.
	/// </summary>
	[HideInInspector]public bool OverrideOneWayMode;
	[HideInInspector]public bool StartAsJunkmode;
	[HideInInspector]public bool StartAsInversemode;
	/// <summary>
	/// Starts at -1 so that the first crossing of the finish checkpoint makes it 0. With Laps 2,
	/// the finish checkpoint must be crossed three times, going through A and B between crossings,
	/// for lap to reach 2.
	/// </summary>
	[HideInInspector]public int lap = -1;
	
	/// <summary>
	/// This class only resets ConesHitted and checkpointCount in Start; Update and SuccessGrade
	/// read these values. Overrun and OverrunTotal feed the overrun display and the inverse-mode
	/// grade.
	/// </summary>
	[HideInInspector]public int ConesHitted;
	[HideInInspector]public int Overrun;
	[HideInInspector]public int OverrunTotal;
	[HideInInspector]public int checkpointCount;
	
	/// <summary>
	/// Never set true here. A true value fails the run on the next race-branch Update.
	/// </summary>
	[HideInInspector]public bool FailedByOverturn;
	[HideInInspector]public bool FailedByLoseJunk;
	
	private Drivetrain drivetrain;
	private CarDynamics carDynamics;
	private AxisCarController axisCarController;
	private Arcader arcader;
	private TriggerZone_Finish triggerZoneFinish;
	
	/// <summary>
	/// Update consumes each zone's passed flag and clears it.
	/// </summary>
	private CheckpointZone triggerZoneCheckpointFinish;
	private CheckpointZone triggerZoneCheckpointA;
	private CheckpointZone triggerZoneCheckpointB;
	
	
	void Start()
	{
		// A pause leaves timeScale at 0, and pausing or exiting leaves the audio volume at 0, so
		// both are restored at scene start.
		Time.timeScale = 1.0f;
		AudioListener.volume = 1.0f;
		
		drivetrain = PlayerCar.GetComponent<Drivetrain>();
		// Stays manual during the countdown. Update flips it to automatic once StartDelay seconds
		// have passed.
		drivetrain.automatic = false;
		
		ConesHitted = 0;
		checkpointCount = 0;
		counterDecals.texOne.enabled = false;
		counterDecals.texTwo.enabled = false;
		counterDecals.texThree.enabled = false;
		counterDecals.texGo.enabled = false;
		
		successMenu.BasicStarActive1.enabled = false;
		successMenu.BasicStarActive2.enabled = false;
		successMenu.BasicStarActive3.enabled = false;
		successMenu.JunkStarActive1.enabled = false;
		successMenu.JunkStarActive2.enabled = false;
		successMenu.JunkStarActive3.enabled = false;
		successMenu.InverseStarActive1.enabled = false;
		successMenu.InverseStarActive2.enabled = false;
		successMenu.InverseStarActive3.enabled = false;
		successMenu.StarInActive1.enabled = false;
		successMenu.StarInActive2.enabled = false;
		successMenu.StarInActive3.enabled = false;
		successMenu.AutorBeaten.enabled = false;
		// Stretches the overlay to the screen's pixel size so it covers the whole view when
		// RankStarAnim shows it.
		successMenu.AutorOverlay.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		successMenu.AutorOverlay.enabled = false;
		alreadedSaved = false;
		waitBeforeDialog = false;
		
		FailedByOverturn = false;
		FailedByLoseJunk = false;
		
		// A Cycle track without all three checkpoints falls back to one-way mode. For example,
		// Rounds 0 or 1 gives 2 laps, and Rounds 3 gives 3 laps.
		OverrideOneWayMode = (LevelProps.Stats[TrackID-1].trackTyp == LevelInfo.TrackTyp.Cycle);
		if(OverrideOneWayMode && circuit.checkpointFinish != null && circuit.checkpointA != null && circuit.checkpointB != null)
		{
			triggerZoneCheckpointFinish = circuit.checkpointFinish.GetComponent<CheckpointZone>();
			triggerZoneCheckpointA = circuit.checkpointA.GetComponent<CheckpointZone>();
			triggerZoneCheckpointB = circuit.checkpointB.GetComponent<CheckpointZone>();
			
			if(LevelProps.Stats[TrackID-1].Rounds <= 1)
				circuit.Laps = 2;
			else
				circuit.Laps = LevelProps.Stats[TrackID-1].Rounds;
			
			// Only the finish checkpoint starts active. Update activates one zone at a time, in
			// the order Finish, A, B, Finish, so zones cannot be skipped.
			triggerZoneCheckpointA.gameObject.active = false;
			triggerZoneCheckpointB.gameObject.active = false;
		}
		else
		{
			OverrideOneWayMode = false;
			// The lap HUD is hidden on one-way tracks, although Update still writes its text.
			circuit.LapCountText.enabled = false;
			circuit.LapCountField.enabled = false;
			
			if(FinishZone != null)
			{
				triggerZoneFinish = FinishZone.GetComponent<TriggerZone_Finish>();
			}
			else
			{
				Debug.LogError("Could not find any Trigger!");
				LevelProps.setLoadString("MainMenu");
				Application.LoadLevel("loader");
			}
		}
		
		
		// Any nonzero stored integer counts as true. A missing key reads as 0, so basic mode is
		// the default.
		StartAsJunkmode = (PlayerPrefs.GetInt("StartAsJunkmode") != 0)? true: false;
		StartAsInversemode = (PlayerPrefs.GetInt("StartAsInversemode") != 0)? true: false;
		
		// When both flags are set, this falls into the last branch, which uses the overrun times.
		// ManageStartMode then rejects that combination.
		if(!StartAsJunkmode && !StartAsInversemode)
		{
			timeBronze = LevelProps.Stats[TrackID-1].TimeBasicBronze;
			timeSilver = LevelProps.Stats[TrackID-1].TimeBasicSilver;
			timeGold = LevelProps.Stats[TrackID-1].TimeBasicGold;
		}
		else if(StartAsJunkmode && !StartAsInversemode)
		{
			timeBronze = LevelProps.Stats[TrackID-1].TimeJunkBronze;
			timeSilver = LevelProps.Stats[TrackID-1].TimeJunkSilver;
			timeGold = LevelProps.Stats[TrackID-1].TimeJunkGold;
		}
		else
		{
			timeBronze = LevelProps.Stats[TrackID-1].TimeOverrunBronze;
			timeSilver = LevelProps.Stats[TrackID-1].TimeOverrunSilver;
			timeGold = LevelProps.Stats[TrackID-1].TimeOverrunGold;
		}
		
		// All three times must be positive. The field first shows the full bronze time as minutes,
		// seconds and milliseconds, so 95.5 s becomes "01:35:500".
		if(timeBronze > 0.0f && timeSilver > 0.0f && timeGold > 0.0f)
		{
			TimeSpan ts = TimeSpan.FromSeconds(timeBronze);
			TimeField.text = string.Format("{0:00}:{1:00}:{2:000}", ts.Minutes, ts.Seconds, ts.Milliseconds);
		}
		else
		{
			Debug.LogError("Invalid track time deteced: ID_" + (TrackID-1) + " [BronzeTime: " + timeBronze + "sec] [SilverTime: " + timeSilver + "sec] [GoldTime: " + timeGold + "sec]");
			LevelProps.setLoadString("MainMenu");
			Application.LoadLevel("loader");
		}
		
		conesBronze = LevelProps.Stats[TrackID-1].ConesBronze;
		conesSilver = LevelProps.Stats[TrackID-1].ConesSilver;
		conesGold = LevelProps.Stats[TrackID-1].ConesGold;
		
		// Runs after the limits are loaded. In junk mode it tunes the car; otherwise it removes
		// mode-specific objects, or leaves the scene if the mode combination is invalid.
		ManageStartMode(StartAsJunkmode,StartAsInversemode);
		// Hiding the success dialog here also formats its time text from successTime, which is
		// still 0, giving "00:00:000".
		HidePauseDialog(true);
		HideFailedDialog(true);
		HideSuccessDialog(true);
		
		timeActivated = Time.time;
		// Hidden until Countdown re-enables it, so R and restart clicks do nothing during the
		// countdown.
		CallRestart.texture.enabled = false;

		StartCoroutine(Countdown());
	}
	
	
	/// <summary>
	/// Shows 3 at 1 s, 2 at 2 s, 1 at 3 s and Go at 4 s. Go therefore appears just as StartDelay
	/// (4) runs out and the clock starts. The decals are destroyed at 5 s, and then the restart
	/// button appears.
	/// </summary>
	IEnumerator Countdown()
	{// little countdown animation
		yield return new WaitForSeconds(1);
		counterDecals.texThree.enabled = true;
		yield return new WaitForSeconds(1);
		counterDecals.texThree.enabled = false;
		counterDecals.texTwo.enabled = true;
		yield return new WaitForSeconds(1);
		counterDecals.texTwo.enabled = false;
		counterDecals.texOne.enabled = true;
		yield return new WaitForSeconds(1);
		counterDecals.texOne.enabled = false;
		counterDecals.texGo.enabled = true;
		yield return new WaitForSeconds(1);
		counterDecals.texGo.enabled = false;
		
		Destroy(counterDecals.texOne.gameObject);
		Destroy(counterDecals.texTwo.gameObject);
		Destroy(counterDecals.texThree.gameObject);
		Destroy(counterDecals.texGo.gameObject);
		
		CallRestart.texture.enabled = true;
	}
	
	
	/// <summary>
	/// Each frame handles pause and restart input, advances the race clock and checks outcomes,
	/// refreshes the HUD, and then drives whichever dialog is open. Update still runs while
	/// timeScale is 0, so the pause dialog buttons keep working.
	/// </summary>
	void Update()
	{
		// Re-evaluated every frame, so the drivetrain stays manual until the countdown ends.
		drivetrain.automatic = (Time.time - timeActivated > StartDelay)?true:false;
		
		if(!callDialog)
		{
			// Because && binds tighter than ||, the P key alone also qualifies. In either case,
			// the pause texture must be enabled.
			if(Input.GetMouseButtonUp(0) && CallPauseDialog != null && CallPauseDialog.texture != null && CallPauseDialog.texture.HitTest(Input.mousePosition) || Input.GetKeyUp(KeyCode.P))
			{
				if(CallPauseDialog.texture.enabled)
				{
					pause = true;
					callDialog = true;
				}
			}
		}
		
		if(!callDialog)
		{
			// Reloads the current scene. The restart texture is disabled until Countdown finishes,
			// so this does nothing during the countdown.
			if(Input.GetMouseButtonUp(0) && CallRestart != null && CallRestart.texture != null && CallRestart.texture.HitTest(Input.mousePosition) || Input.GetKeyUp(KeyCode.R))
			{
				if(CallRestart.texture.enabled)
				{
					Application.LoadLevel(Application.loadedLevelName);
				}
			}
		}
		
		// The race runs only after the start delay and until an outcome is set.
		if(Time.time - timeActivated > StartDelay && !success && !failed)
		{
			// For example, with timeBronze 60 and currentTime 12.3456, timeLeft is 47.6544, which
			// rounds down to 47 s. That gives 0 minutes, 47 seconds and 654 ms, shown as
			// "00:47:654".
			float currentTime = Time.time - timeActivated - StartDelay;
			
			timeLeft = Mathf.Max(0.0f, timeBronze - currentTime);
			
			timeLeftRounded = Mathf.FloorToInt(timeLeft);
			timeLeftSeconds = timeLeftRounded % 60;
			timeLeftMinutes = timeLeftRounded / 60;
			timeLeftMilliseconds =  Mathf.FloorToInt((timeLeft - Mathf.FloorToInt(timeLeft))*1000);
			
			TimeField.text = string.Format("{0:00}:{1:00}:{2:000}", timeLeftMinutes, timeLeftSeconds, timeLeftMilliseconds);
			
			// The tiers are checked in this order, and the first match wins: out of time, the last
			// 5 seconds, past the silver time, past the gold time. PingPong keeps alpha between
			// 0.5 and 1.0, and the pulse is faster in the later tiers. When no tier matches, the
			// color is left as it was.
			if(timeLeft <= 0.0f)
				TimeField.material.color = new Color(1.0f, 0.0f, 0.245f, 0.5f);
			else if(timeLeft <= 5.0f)
				TimeField.material.color = new Color(1.0f, 0.0f, 0.245f, 0.5f + Mathf.PingPong(Time.time*4, 0.5f));
			else if(currentTime >= timeSilver)
				TimeField.material.color = new Color(0.995f, 0.420f, 0.205f, 0.5f + Mathf.PingPong(Time.time*2, 0.5f));
			else if(currentTime >= timeGold)
				TimeField.material.color = new Color(0.980f, 0.920f, 0.385f, 0.5f + Mathf.PingPong(Time.time, 0.5f));
			
			if(!OverrideOneWayMode)
			{// for one way track
				// The run fails on reaching conesBronze cones, running out of time before the
				// finish, falling below MinLevelDepth, overturning or losing the junk. Disabling
				// the controller, zeroing throttle and ramping drag then brings the car to a stop.
				if(ConesHitted > conesBronze-1 || (timeLeft <= 0.0f && triggerZoneFinish.isFinised == false) || (PlayerCar.transform.localPosition.y <= MinLevelDepth || FailedByOverturn || FailedByLoseJunk))
				{
					if(!success && !failed)
					{
						failed = true;
						callDialog = true;
						drivetrain.carController.enabled = false;
						drivetrain.throttle = 0.0f;
						StartCoroutine(addDrag());
					}
				}
				
				// Success needs time left above float.Epsilon. The failure check above runs first
				// in the same frame.
				if(timeLeft > float.Epsilon && triggerZoneFinish.isFinised && !failed && !success)
				{
					success = true;
					callDialog = true;
					drivetrain.carController.enabled = false;
					drivetrain.throttle = 0.0f;
					StartCoroutine(addDrag());
				}
			}
			else
			{// for cycle track
				// Each passed zone deactivates itself, activates the next one and clears its flag.
				// All three are checked in the same frame, in this order.
				if(triggerZoneCheckpointFinish.passed)
				{
					triggerZoneCheckpointFinish.gameObject.active = false;
					triggerZoneCheckpointA.gameObject.active = true;
					triggerZoneCheckpointFinish.passed = false;
					lap++;
				}
				
				if(triggerZoneCheckpointA.passed)
				{
					triggerZoneCheckpointA.gameObject.active = false;
					triggerZoneCheckpointB.gameObject.active = true;
					triggerZoneCheckpointA.passed = false;
				}
				
				if(triggerZoneCheckpointB.passed)
				{
					triggerZoneCheckpointB.gameObject.active = false;
					triggerZoneCheckpointFinish.gameObject.active = true;
					triggerZoneCheckpointB.passed = false;
				}
				
				// A cycle run fails on time only if lap is still below Laps when the clock reaches
				// zero.
				if(ConesHitted > conesBronze-1 || (timeLeft <= 0.0f && circuit.Laps > lap) || (PlayerCar.transform.localPosition.y <= MinLevelDepth || FailedByOverturn || FailedByLoseJunk))
				{
					if(!failed && !success)
					{
						failed = true;
						callDialog = true;
						drivetrain.carController.enabled = false;
						drivetrain.throttle = 0.0f;
						StartCoroutine(addDrag());
					}
				}
				
				// Success requires lap to equal Laps exactly.
				if(timeLeft > float.Epsilon && lap == circuit.Laps && !failed && !success)
				{
					success = true;
					callDialog = true;
					drivetrain.carController.enabled = false;
					drivetrain.throttle = 0.0f;
					StartCoroutine(addDrag());
				}
			}
		}
		
		// The cone counter is recolored only from conesGold hits upward, using the timer's three
		// colors. For example, with gold 2, silver 3 and bronze 5: 2 or 3 hits give the third
		// color, and 4 or more hits give the first.
		if(ConesHitted > conesGold-1)
		{
			if(ConesHitted >= conesBronze-1)
				ConeCountField.material.color = new Color(1.0f, 0.0f, 0.245f, 1.0f);
			else if(ConesHitted > conesSilver)
				ConeCountField.material.color = new Color(0.995f, 0.420f, 0.205f, 1.0f);
			else
				ConeCountField.material.color = new Color(0.980f, 0.920f, 0.385f, 1.0f);
		}
		
		if(StartAsInversemode)
		{// for "Overrun-Mode"
			// Written every frame as "Overrun OverrunTotal", separated by a space.
			OverrunOutput[0].guiText.text = string.Format("{0:0} {1:0}", Overrun, OverrunTotal);
		}
		
		// Shows the cones still allowed, never below 0. For example, with conesBronze 5 and 2 hits
		// it shows "3".
		ConeCountField.text = string.Format("{0:0}",Mathf.Max(0, conesBronze-ConesHitted));
		// The lap number is clamped to the range 1 to Laps. lap -1 or 0 shows "1 2", and lap 2
		// shows "2 2" for a two-lap race.
		circuit.LapCountText.text = string.Format("{0:0} {1:0}",Mathf.Max(1, Mathf.Min(circuit.Laps, lap+1)), circuit.Laps);
		
		
		if(callDialog)
		{
			// Reapplied every frame while a dialog is open.
			HideGUI(true);
			
			if(pause)
			{
				HidePauseDialog(false);
				
				// timeScale 0 freezes physics and pauses WaitForSeconds-based coroutines such as
				// addDrag and RankStarAnim.
				Time.timeScale = 0;
				AudioListener.volume = 0;
				
				// Exiting clears both mode prefs, so the next start is in basic mode, and returns
				// to the select menu through the loader scene.
				if(Input.GetMouseButtonUp(0) && pauseMenu.ButtonExit != null && pauseMenu.ButtonExit.texture != null && pauseMenu.ButtonExit.HitTest(Input.mousePosition))
				{
					Time.timeScale = 1;
					AudioListener.volume = 0;
					PlayerPrefs.SetInt("StartAsJunkmode",0);
					PlayerPrefs.SetInt("StartAsInversemode",0);
					
					LevelProps.setLoadString("SelectMenu");
					Application.LoadLevel("loader");
				}
				
				// Resuming restores time and audio, swaps the dialog for the HUD, and clears the
				// flags so input is accepted again.
				if(Input.GetMouseButtonUp(0) && pauseMenu.ButtonResume != null && pauseMenu.ButtonResume.texture != null && pauseMenu.ButtonResume.HitTest(Input.mousePosition))
				{
					Time.timeScale = 1;
					AudioListener.volume = 1;
					HidePauseDialog(true);
					HideGUI(false);
					pause = false;
					callDialog = false;
				}
			}
			
			if(failed)
			{
				if(!waitBeforeDialog)
				{
					StartCoroutine(WaitBeforDialog());
				}
				else
				{
					HideFailedDialog(false);
					
					// The first matching reason wins, checked in this order: fall, cones,
					// overturn, lost junk, time. reasonIsOut keeps the reason fixed on later
					// frames.
					if(failedMenu.TextFieldReason != null && !reasonIsOut)
					{
						if(PlayerCar.transform.localPosition.y <= MinLevelDepth && !success && !reasonIsOut)
						{
							failedMenu.TextFieldReason.text = "You fell down.";
							failedMenu.TextFieldReason.material.color = new Color(1.0f, 0.0f, 0.2f, 1.0f);
							reasonIsOut = true;
						}
				
						if(ConesHitted > conesBronze-1 && !reasonIsOut)
						{
							failedMenu.TextFieldReason.text = "You hit too many cones.";
							failedMenu.TextFieldReason.material.color = new Color(0.95f, 0.80f, 0.05f, 1.0f);
							reasonIsOut = true;
						}
						
						if(FailedByOverturn && !reasonIsOut)
						{
							failedMenu.TextFieldReason.text = "Your car has turned over.";
							failedMenu.TextFieldReason.material.color = new Color(0.95f, 0.80f, 0.05f, 1.0f);
							reasonIsOut = true;
						}
						
						if(FailedByLoseJunk && !reasonIsOut)
						{
							failedMenu.TextFieldReason.text = "You have lost the junk.";
							failedMenu.TextFieldReason.material.color = new Color(0.95f, 0.80f, 0.05f, 1.0f);
							reasonIsOut = true;
						}

						if(!OverrideOneWayMode)
						{// for normal track
							if(timeLeft <= 0.0f && triggerZoneFinish.isFinised == false && !success && !reasonIsOut)
							{
								failedMenu.TextFieldReason.text = "Time is up.";
								failedMenu.TextFieldReason.material.color = new Color(1.0f, 0.465f, 0.0f, 1.0f);
								reasonIsOut = true;
							}
						}
						else
						{// for cycle track
							if(timeLeft <= 0.0f && circuit.Laps > lap && !success && !reasonIsOut)
							{
								failedMenu.TextFieldReason.text = "Time is up.";
								failedMenu.TextFieldReason.material.color = new Color(1.0f, 0.465f, 0.0f, 1.0f);
								reasonIsOut = true;
							}
						}
					}

					// Leaving through exit also clears the mode prefs, as the pause exit does.
					if(Input.GetMouseButtonUp(0) && failedMenu.ButtonExit != null && failedMenu.ButtonExit.texture != null && failedMenu.ButtonExit.HitTest(Input.mousePosition))
					{
						failed = false;
						callDialog = false;
						
						AudioListener.volume = 0;
						PlayerPrefs.SetInt("StartAsJunkmode",0);
						PlayerPrefs.SetInt("StartAsInversemode",0);
						
						LevelProps.setLoadString("SelectMenu");
						Application.LoadLevel("loader");
					}
					
					// Restart keeps the current mode prefs and reloads the current scene.
					if(Input.GetMouseButtonUp(0) && failedMenu.ButtonRestart != null && failedMenu.ButtonRestart.texture != null && failedMenu.ButtonRestart.HitTest(Input.mousePosition))
					{
						failed = false;
						callDialog = false;
						HideGUI(false);
						
						Application.LoadLevel(Application.loadedLevelName);
					}
				}
			}
			
			
			if(success)
			{
				// The grade is calculated, and SaveStats runs, on the first success frame, before
				// the dialog delay.
				if(!calculateGrade)
				{
					SuccessGrade();
					calculateGrade = true;
				}
				
				if(!waitBeforeDialog)
				{
					StartCoroutine(WaitBeforDialog());
				}
				else
				{
					HideSuccessDialog(false);
					// saveStatistic is still false on the first frame the dialog shows, so the star
					// animations start once.
					if(!saveStatistic)
						StartCoroutine(RankStarAnim());
					
					saveStatistic = true;
					
					// Exiting from the success dialog clears the mode prefs, as the other exits
					// do.
					if(Input.GetMouseButtonUp(0) && successMenu.ButtonExit != null && successMenu.ButtonExit.texture != null && successMenu.ButtonExit.HitTest(Input.mousePosition))
					{
						success = false;
						callDialog = false;
						
						AudioListener.volume = 0;
						PlayerPrefs.SetInt("StartAsJunkmode",0);
						PlayerPrefs.SetInt("StartAsInversemode",0);
						
						LevelProps.setLoadString("SelectMenu");
						Application.LoadLevel("loader");
					}
					
					if(Input.GetMouseButtonUp(0) && successMenu.ButtonRestart != null && successMenu.ButtonRestart.texture != null && successMenu.ButtonRestart.HitTest(Input.mousePosition))
					{
						success = false;
						callDialog = false;
						HideGUI(false);
						
						Application.LoadLevel(Application.loadedLevelName);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// If waitDialogTime is zero or less, the flag is set during the StartCoroutine call itself,
	/// because a coroutine runs synchronously until its first yield. The dialog then appears on the
	/// next Update.
	/// </summary>
	public IEnumerator WaitBeforDialog()
	{
		if(waitDialogTime > 0.0f)
		{
			yield return new WaitForSeconds(waitDialogTime);
		}
		
		waitBeforeDialog = true;
	}
	
	/// <summary>
	/// Plays the star animation on all three stars of the current mode, 0.3 s apart. Only the stars
	/// HideSuccessDialog enabled are visible. In basic mode only, 1.05 s after the last star, a
	/// grade 3 with successTime below the track's AutorTime shows AutorOverlay, and AutorBeaten
	/// follows 0.15 s later.
	/// </summary>
	public IEnumerator RankStarAnim()
	{
		string animName = "rankStar_anim1";
		
		if(!StartAsJunkmode && !StartAsInversemode)
		{// for "Basic-Mode"
			successMenu.BasicStarActive1.animation[animName].speed = successMenu.StarsAnimSpeed;
			successMenu.BasicStarActive2.animation[animName].speed = successMenu.StarsAnimSpeed;
			successMenu.BasicStarActive3.animation[animName].speed = successMenu.StarsAnimSpeed;
			
			yield return new WaitForSeconds(0.3f);
			successMenu.BasicStarActive1.animation.Play(animName);
			yield return new WaitForSeconds(0.3f);
			successMenu.BasicStarActive2.animation.Play(animName);
			yield return new WaitForSeconds(0.3f);
			successMenu.BasicStarActive3.animation.Play(animName);
			
			yield return new WaitForSeconds(1.05f);
			if(successTime < LevelProps.Stats[TrackID-1].AutorTime && gradeValue == 3)
			{
				successMenu.AutorOverlay.enabled = true;
				successMenu.AutorOverlay.animation.Play("autor_overlay");
				yield return new WaitForSeconds(0.15f);
				successMenu.AutorBeaten.enabled = true;
			}
		}
		else if(StartAsJunkmode && !StartAsInversemode)
		{// for "Junk-Mode"
			successMenu.JunkStarActive1.animation[animName].speed = successMenu.StarsAnimSpeed;
			successMenu.JunkStarActive2.animation[animName].speed = successMenu.StarsAnimSpeed;
			successMenu.JunkStarActive3.animation[animName].speed = successMenu.StarsAnimSpeed;
	
			yield return new WaitForSeconds(0.3f);
			successMenu.JunkStarActive1.animation.Play(animName);
			yield return new WaitForSeconds(0.3f);
			successMenu.JunkStarActive2.animation.Play(animName);
			yield return new WaitForSeconds(0.3f);
			successMenu.JunkStarActive3.animation.Play(animName);
		}
		else
		{// for "Overrun-Mode"
			successMenu.InverseStarActive1.animation[animName].speed = successMenu.StarsAnimSpeed;
			successMenu.InverseStarActive2.animation[animName].speed = successMenu.StarsAnimSpeed;
			successMenu.InverseStarActive3.animation[animName].speed = successMenu.StarsAnimSpeed;
	
			yield return new WaitForSeconds(0.3f);
			successMenu.InverseStarActive1.animation.Play(animName);
			yield return new WaitForSeconds(0.3f);
			successMenu.InverseStarActive2.animation.Play(animName);
			yield return new WaitForSeconds(0.3f);
			successMenu.InverseStarActive3.animation.Play(animName);
		}
	}
	
	/// <summary>
	/// Uses the elapsed race clock as successTime and checks gold, then silver, then bronze. For
	/// example, with gold/silver/bronze times 30/40/60, conesGold 1 and conesSilver 2, a run of 35
	/// s with 1 cone fails the gold check and gets grade 2. Gold needs fewer than conesGold cones,
	/// silver allows up to conesSilver, and bronze needs fewer than conesBronze.
	/// </summary>
	private void SuccessGrade()
	{
		successTime = Time.time - timeActivated - StartDelay;
		
		if(!StartAsInversemode)
		{
			if(successTime <= timeGold && ConesHitted <= conesGold-1)
			{
				gradeValue = 3;
				Debug.Log("Grade: Gold");
			}
			else if(successTime <= timeSilver && ConesHitted <= conesSilver)
			{
				gradeValue = 2;
				Debug.Log("Grade: Silver");
			}
			else if(successTime <= timeBronze && ConesHitted <= conesBronze-1)
			{
				gradeValue = 1;
				Debug.Log("Grade: Bronze");
			}
			else if(ConesHitted > conesBronze-1)
			{
				gradeValue = 0;
				Debug.Log("Grade: None");
			}
		}
		else
		{
			// In inverse mode, gold also needs every overrun, silver needs at least half rounded
			// up, and bronze needs at least one. For example, OverrunTotal 5 needs 3 for silver.
			if(successTime <= timeGold && ConesHitted <= conesGold-1 && Overrun == OverrunTotal)
			{
				gradeValue = 3;
				Debug.Log("Grade: Gold");
			}
			else if(successTime <= timeSilver && ConesHitted <= conesSilver && Overrun >= Mathf.CeilToInt(OverrunTotal/2.0f))
			{
				gradeValue = 2;
				Debug.Log("Grade: Silver");
			}
			else if(successTime <= timeBronze && ConesHitted <= conesBronze-1 && Overrun > 0)
			{
				gradeValue = 1;
				Debug.Log("Grade: Bronze");
			}
			else if(ConesHitted > conesBronze-1)
			{
				gradeValue = 0;
				Debug.Log("Grade: None");
			}
		}
		
		// Only grades above 0 are stored, and only once per scene load.
		if(gradeValue > 0 && !alreadedSaved)
		{
			alreadedSaved = true;
			SaveStats();
		}
	}
	
	/// <summary>
	/// Writes progress to PlayerPrefs under keys built from TrackID. In basic mode it keeps the
	/// lowest grade-3 time below AutorTime as the best time, and the lowest grade-3 time overall as
	/// the success time. Each mode also keeps its highest grade.
	/// </summary>
	private void SaveStats()
	{
		float autorRecord = LevelProps.Stats[TrackID-1].AutorTime;
		string currentHasBasicGradeBoard = "TrackID_" + TrackID + "_hasBasicState";
		string currentHasJunkGradeBoard = "TrackID_" + TrackID + "_hasJunkState";
		string currentHasInverseGradeBoard = "TrackID_" + TrackID + "_hasInverseState";
		string currentPlayersTimeBoard = "TrackID_" + TrackID + "_playersBestTime";
		string currentPlayersSuccessTime = "TrackID_" + TrackID + "_playersSuccessTime";
		
		if(!StartAsJunkmode && !StartAsInversemode)
		{// for "Basic-Mode"		
			if(successTime < autorRecord && gradeValue == 3)
			{// for successTime
				if(!PlayerPrefs.HasKey(currentPlayersTimeBoard))
				{
					PlayerPrefs.SetFloat(currentPlayersTimeBoard, successTime);
					Debug.Log("First time save players best time '" + currentPlayersTimeBoard + "' at value: " + successTime + "sec. / AUTOR:" + autorRecord);
				}
				else if(PlayerPrefs.GetFloat(currentPlayersTimeBoard) > successTime)
				{
					PlayerPrefs.SetFloat(currentPlayersTimeBoard, successTime);
					Debug.Log("Save players best time '" + currentPlayersTimeBoard + "' at value: " + successTime + "sec. / AUTOR:" + autorRecord);
				}
				else
				{
					Debug.Log("Didn't saved, because your current record > your former record.");
				}
			}
			else if(gradeValue != 3)
			{
				Debug.Log("Didn't saved 'players best time', because grade '" + gradeValue + "' too low.");
			}
			else
			{
				Debug.Log("Didn't saved 'players best time', because autor record: '" + autorRecord + "' < your record: '"+ successTime + "'.");
			}
			
			// The key-missing case is handled first, so later runs compare against a stored value.
			if(!PlayerPrefs.HasKey(currentPlayersSuccessTime) && gradeValue == 3)
			{
				PlayerPrefs.SetFloat(currentPlayersSuccessTime, successTime);
			}
			else if(successTime < PlayerPrefs.GetFloat(currentPlayersSuccessTime) && gradeValue == 3)
			{
				PlayerPrefs.SetFloat(currentPlayersSuccessTime, successTime);
			}
			else
			{
				Debug.Log("Didn't saved, because your current success time > your former success time.");
			}
			
			// A grade is only raised, never lowered, and an equal grade is not rewritten.
			if(!PlayerPrefs.HasKey(currentHasBasicGradeBoard) || PlayerPrefs.GetInt(currentHasBasicGradeBoard) < gradeValue)
			{
				PlayerPrefs.SetInt(currentHasBasicGradeBoard, gradeValue);
				Debug.Log("[BASIC_MODE]: Save stats '" + currentHasBasicGradeBoard + "' at value: " + gradeValue);
			}
			else
			{
				Debug.Log("[BASIC_MODE]: Didn't saved because of a higher or equal grade was reached.");
			}
		}
		else if(StartAsJunkmode && !StartAsInversemode)
		{// for "Junk-Mode"
			if(!PlayerPrefs.HasKey(currentHasJunkGradeBoard) || PlayerPrefs.GetInt(currentHasJunkGradeBoard) < gradeValue)
			{
				PlayerPrefs.SetInt(currentHasJunkGradeBoard, gradeValue);
				Debug.Log("[JUNK_MODE]: Save stats '" + currentHasJunkGradeBoard + "' at value: " + gradeValue);
			}
			else
			{
				Debug.Log("[JUNK_MODE]: Didn't saved because of a higher or equal grade was reached.");
			}
		}
		else
		{// for "Overrun-Mode"
			if(!PlayerPrefs.HasKey(currentHasInverseGradeBoard) || PlayerPrefs.GetInt(currentHasInverseGradeBoard) < gradeValue)
			{
				PlayerPrefs.SetInt(currentHasInverseGradeBoard, gradeValue);
				Debug.Log("[INVERSE_MODE]: Save stats '" + currentHasInverseGradeBoard + "' at value: " + gradeValue);
			}
			else
			{
				Debug.Log("[INVERSE_MODE]: Didn't saved because of a higher or equal grade was reached.");
			}
		}
	}
	
	/// <summary>
	/// Shows or hides each non-null HUD object by setting active to the opposite of hide.
	/// </summary>
	private void HideGUI(bool hide)
	{
		for(int i = 0; i<HideOnDialog.Length; i++)
		{
			if(HideOnDialog[i] != null)
			{
				HideOnDialog[i].active = !hide;
			}
		}
	}
	
	private void HidePauseDialog(bool hide)
	{
		pauseMenu.Base.enabled = !hide;
		pauseMenu.ButtonExit.enabled = !hide;
		pauseMenu.ButtonExitCaption.enabled = !hide;
		pauseMenu.ButtonResume.enabled = !hide;
		pauseMenu.ButtonResumeCaption.enabled = !hide;
	}
	
	private void HideFailedDialog(bool hide)
	{
		failedMenu.Base.enabled = !hide;
		failedMenu.ButtonExit.enabled = !hide;
		failedMenu.ButtonExitCaption.enabled = !hide;
		failedMenu.ButtonRestart.enabled = !hide;
		failedMenu.ButtonRestartCaption.enabled = !hide;
		failedMenu.TextFieldReason.enabled = !hide;
	}
	
	/// <summary>
	/// Toggles the dialog parts, refreshes the time text (83.25 s shows "01:23:250"), and enables
	/// as many active stars as gradeValue for the current mode. Junk mode is checked before inverse
	/// mode. When hiding, only the stars for the current grade are touched.
	/// </summary>
	private void HideSuccessDialog(bool hide)
	{
		successMenu.Base.enabled = !hide;
		successMenu.ButtonExit.enabled = !hide;
		successMenu.ButtonExitCaption.enabled = !hide;
		successMenu.ButtonRestart.enabled = !hide;
		successMenu.ButtonRestartCaption.enabled = !hide;
		successMenu.StarInActive1.enabled = !hide;
		successMenu.StarInActive2.enabled = !hide;
		successMenu.StarInActive3.enabled = !hide;
		successMenu.currentSuccessTime.enabled = !hide;
		
		TimeSpan ts = TimeSpan.FromSeconds(successTime);
		
		successMenu.currentSuccessTime.text = string.Format("{0:00}:{1:00}:{2:000}", ts.Minutes, ts.Seconds, ts.Milliseconds);
		
		
		if(gradeValue == 3)
		{
			if(StartAsJunkmode)
			{
				successMenu.JunkStarActive1.enabled = !hide;
				successMenu.JunkStarActive2.enabled = !hide;
				successMenu.JunkStarActive3.enabled = !hide;
			}
			else if(StartAsInversemode)
			{
				successMenu.InverseStarActive1.enabled = !hide;
				successMenu.InverseStarActive2.enabled = !hide;
				successMenu.InverseStarActive3.enabled = !hide;
			}
			else
			{
				successMenu.BasicStarActive1.enabled = !hide;
				successMenu.BasicStarActive2.enabled = !hide;
				successMenu.BasicStarActive3.enabled = !hide;
			}
		}
		
		if(gradeValue == 2)
		{
			if(StartAsJunkmode)
			{
				successMenu.JunkStarActive1.enabled = !hide;
				successMenu.JunkStarActive2.enabled = !hide;
			}
			else if(StartAsInversemode)
			{
				successMenu.InverseStarActive1.enabled = !hide;
				successMenu.InverseStarActive2.enabled = !hide;
			}
			else
			{
				successMenu.BasicStarActive1.enabled = !hide;
				successMenu.BasicStarActive2.enabled = !hide;
			}
		}
		
		if(gradeValue == 1)
		{
			if(StartAsJunkmode)
			{
				successMenu.JunkStarActive1.enabled = !hide;
			}
			else if(StartAsInversemode)
			{
				successMenu.InverseStarActive1.enabled = !hide;
			}
			else
			{
				successMenu.BasicStarActive1.enabled = !hide;
			}
		}
	}
	
	/// <summary>
	/// Junk mode retunes the steering, inertia and helper values on components found under this
	/// object. Other modes destroy the junk objects, and non-inverse modes destroy the overrun HUD.
	/// If both flags are set, the prefs are reset and the game returns to the main menu.
	/// </summary>
	private void ManageStartMode(bool junk,bool inverse)
	{
		if(junk)
		{// for "Junkmode"
			carDynamics = GetComponentInChildren<CarDynamics>();
			axisCarController = GetComponentInChildren<AxisCarController>();
			arcader = GetComponentInChildren<Arcader>();
			
	        axisCarController.steerTime = 0.5f;
		    axisCarController.steerReleaseTime = 0.35f;
		    axisCarController.steerCorrectionFactor = 0.0f;
	        axisCarController.TCS = false;
	        
		    carDynamics.inertiaFactor = 1.5f;
		    arcader.torqueHelperStrength = 0.75f;
	        arcader.gripHelperStrength = 0.3f;
	        
			Debug.Log("Loaded as [JUNK-MODE]");
		}
		else
		{// Destory for "no-junkmode"
			for(int i = 0; i<JunkmodeObjectGroup.Length; i++)
			{
				if(JunkmodeObjectGroup[i] != null)
				{
					Destroy(JunkmodeObjectGroup[i].gameObject);
				}
			}
		}
		
		if(inverse)
		{// for normal "Inverse-Mode"
			Debug.Log("Loaded as [INVERSE-MODE]");
		}
		else
		{// Destroy for "no-overrun-mode"
			Destroy(OverrunOutput[0].gameObject);
			Destroy(OverrunOutput[1].gameObject);
			Destroy(OverrunGroup.gameObject);
		}
		
		if(junk && inverse)
		{// for unlegal "Junk-Count & Overrun-Count-mode"
			PlayerPrefs.SetInt("StartAsJunkmode",0);
			PlayerPrefs.SetInt("StartAsInversemode",0);
			
			Debug.LogWarning("JUNK-MODE & INVERSE-MODE are active. <- Invalid mode combination, pref-keys restetted to zero!");
			
			LevelProps.setLoadString("MainMenu");
			Application.LoadLevel("loader");
		}
	}
	
	/// <summary>
	/// Ramps drag and angular drag from 0 toward 30, with lerp growing by 0.5 per second of scaled
	/// time, so the ramp takes about 2 seconds. Mathf.Lerp clamps its factor, so drag tops out at
	/// 30 even if lerp overshoots 1.
	/// </summary>
	private IEnumerator addDrag()
	{
		var lerp = 0.0f;
		
		while (lerp < 1.0f)
		{
			lerp += Time.deltaTime*0.5f;
			
			var drag = Mathf.Lerp(0.0f,30.0f,lerp);
			PlayerCar.rigidbody.angularDrag = drag;
			PlayerCar.rigidbody.drag=drag;
			
			yield return new WaitForEndOfFrame();
		}
	}
}
