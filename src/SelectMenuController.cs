/*
 * Drives a level-select screen: the player steps through the entries of LevelProps.Stats, sees
 * each track's target times, cone counts, difficulty, personal records and star ratings per mode,
 * and launches the track in one of three modes. Start restores the last selected index from
 * PlayerPrefs, hides the lock and star graphics, calls RefreshInfo and starts SwapConditionTimes.
 * Update polls mouse-up hit tests each frame and either changes activeLevel and calls RefreshInfo,
 * or writes PlayerPrefs keys and loads another scene. When LockLevel is set, RefreshInfo calls
 * LevelLock to enable the mode buttons from saved star states. SwapConditionTimes reads those
 * enabled flags to choose which mode times to cycle through, and Update restarts it each time it
 * sets swaped.
 */
using System;
using UnityEngine;
using System.Collections;

public class SelectMenuController : MonoBehaviour
{
	/// <summary>
	/// When true, RefreshInfo calls LevelLock so the mode buttons unlock from saved star states;
	/// when false the buttons keep their scene state and the lock overlays stay hidden after Start.
	/// </summary>
	public bool LockLevel;
	public LockGUI lockGUI;
	/// <summary>
	/// Each button is hit-tested on its texture only; the three start buttons also require
	/// texture.enabled, which LevelLock sets.
	/// </summary>
	public BaseButton BackButton;
	public BaseButton IterateUp;
	public BaseButton IterateDown;
	public BaseButton StartLevel;
	public BaseButton StartJunkmode;
	public BaseButton StartInversemode;
	public PropertyOut propertyOut;
	public GUIText IterateText;
	/// <summary>
	/// Each star array must hold exactly three entries indexed by rating: a stored state of n shows
	/// the first n stars. Start goes back to MainMenu if a length differs.
	/// </summary>
	public GUITexture[] StarsBasic;
	public GUITexture[] StarsJunk;
	public GUITexture[] StarsInverse;
	[HideInInspector]
	public int activeLevel;
	private float minutes;
	private float seconds;
	private float millisec;
	/// <summary>
	/// Last star state RefreshInfo read for the shown track in each mode; only the values 0 to 3
	/// change the star graphics.
	/// </summary>
	private int currentStateBasic;
	private int currentStateJunk;
	private int currentStateHard;
	private float smooth;
	/// <summary>
	/// Set by SwapConditionTimes when a pass ends; Update clears it and starts the next pass, so a
	/// new pass begins only after the previous one has finished.
	/// </summary>
	private bool swaped;
	/// <summary>
	/// Clip name played on every star; Start sets it before any star clip speed is set, since the
	/// speed lookup is keyed by it.
	/// </summary>
	private string animName;
	/// <summary>
	/// Playback speed given to the star clip in Start; a value of 2 plays it at twice its authored
	/// speed.
	/// </summary>
	public float StarsAnimSpeed = 2;
	/// <summary>
	/// AutorBeaten and BestTime are alternative record icons; RefreshInfo shows at most one, chosen
	/// by which personal-record key exists.
	/// </summary>
	public GUITexture AutorBeaten;
	public GUITexture BestTime;
	
	void Start ()
	{	
		//Normalisierungseffekt erzwingen
		Time.timeScale = 1;
		AudioListener.volume = 1;

		//Alle Spieleinstellung zurücksetzen (falls beim Levelstart kein dynamischer Schlüssel gesetzt wird.)
		PlayerPrefs.SetInt("StartAsJunkmode",0);
		PlayerPrefs.SetInt("StartAsInversemode",0);
		
		// comes_from is only initialised here when missing; Update writes 1 when going back to the
		// main menu and 0 when starting a track.
		if(!PlayerPrefs.HasKey("comes_from")){
			PlayerPrefs.SetInt("comes_from",0);
		}
		
		//Letzen Level laden
		if(!PlayerPrefs.HasKey("last_selected_level")){
			// On first run the key is created and the index stays 0; afterwards the saved index is
			// used as it is.
			PlayerPrefs.SetInt("last_selected_level",0);
		}else{
			activeLevel = PlayerPrefs.GetInt("last_selected_level");
		}

		animName = "rankStar_anim1_menu";

		//Alle GUI Lockelemente verstecken
		lockGUI.DisabledStart.enabled=false;
		lockGUI.DisabledJunk.enabled=false;
		lockGUI.DisabledInverse.enabled=false;
		lockGUI.HintLockStart.enabled=false;
		lockGUI.HintLockJunk.enabled=false;
		lockGUI.HintLockInverse.enabled=false;
		// The click clip on each lock hint plays at 1.5 times speed; Update plays it when a
		// visible lock overlay is clicked.
		lockGUI.HintLockStart.animation["hint_lock_clicked"].speed = 1.5f;
		lockGUI.HintLockJunk.animation["hint_lock_clicked"].speed = 1.5f;
		lockGUI.HintLockInverse.animation["hint_lock_clicked"].speed = 1.5f;
		AutorBeaten.enabled = false;
		BestTime.enabled = false;

		//Lvllock
		if(LockLevel){lockGUI.LockIsDisabled.enabled=false;}

		//Star-Rankinganimation für jeden Star einrichten und verstecken.
		if(StarsBasic.Length!=3){
			// A star array whose length is not three sends the player back to MainMenu and logs
			// the length found, for example 2/3.
			Application.LoadLevel("MainMenu");
			Debug.LogError("Invalid star count deteced: "+StarsBasic.Length+"/3! - [BASIC-MODE]");
		}else{
			// The clip speed is set before the stars are hidden; RefreshInfo later enables and
			// plays them according to the saved rating.
			StarsBasic[0].animation[animName].speed = StarsAnimSpeed;
			StarsBasic[1].animation[animName].speed = StarsAnimSpeed;
			StarsBasic[2].animation[animName].speed = StarsAnimSpeed;
			StarsBasic[0].enabled=false;
			StarsBasic[1].enabled=false;
			StarsBasic[2].enabled=false;
		}
		if(StarsJunk.Length!=3){
			Application.LoadLevel("MainMenu");
			Debug.LogError("Invalid star count deteced: "+StarsJunk.Length+"/3! - [JUNK-MODE]");
		}else{
			StarsJunk[0].animation[animName].speed = StarsAnimSpeed;
			StarsJunk[1].animation[animName].speed = StarsAnimSpeed;
			StarsJunk[2].animation[animName].speed = StarsAnimSpeed;
			StarsJunk[0].enabled=false;
			StarsJunk[1].enabled=false;
			StarsJunk[2].enabled=false;
		}
		if(StarsInverse.Length!=3){
			Application.LoadLevel("MainMenu");
			Debug.LogError("Invalid star count deteced: "+StarsInverse.Length+"/3! - [INVERSE-MODE]");
		}else{
			StarsInverse[0].animation[animName].speed = StarsAnimSpeed;
			StarsInverse[1].animation[animName].speed = StarsAnimSpeed;
			StarsInverse[2].animation[animName].speed = StarsAnimSpeed;
			StarsInverse[0].enabled=false;
			StarsInverse[1].enabled=false;
			StarsInverse[2].enabled=false;
		}
		
		//Star Animationen zugewisen
		StarsJunk[0].animation[animName].speed = StarsAnimSpeed;
		StarsJunk[1].animation[animName].speed = StarsAnimSpeed;
		StarsJunk[2].animation[animName].speed = StarsAnimSpeed;
		StarsInverse[0].animation[animName].speed = StarsAnimSpeed;
		StarsInverse[1].animation[animName].speed = StarsAnimSpeed;
		StarsInverse[2].animation[animName].speed = StarsAnimSpeed;
		
		//Infos updaten
		RefreshInfo();

		// Started after RefreshInfo so that LevelLock has already set the mode buttons' enabled
		// flags, which the coroutine checks before showing junk and inverse times.
		StartCoroutine(SwapConditionTimes());
	}

	/// <summary>
	/// Polls input once per frame. Each click block tests Input.GetMouseButtonUp(0) against its own
	/// texture, so one release triggers every block whose texture contains the cursor; Escape
	/// leaves the screen the same way the back button does.
	/// </summary>
	void Update ()
	{
		//Back to Menu
		if(Input.GetMouseButtonUp(0)) {
		if(BackButton != null && BackButton.texture != null && BackButton.texture.HitTest(Input.mousePosition)){

				//Letzten Treffer speichern.
				PlayerPrefs.SetInt("comes_from",1);
				// Saving the index lets Start reselect this level when the screen is entered
				// again.
				PlayerPrefs.SetInt("last_selected_level",activeLevel);

				Application.LoadLevel("MainMenu");
			}
		}
		
		// With no entries the up and down arrows do nothing, which also keeps the modulo below
		// from dividing by zero.
		if(LevelProps.Stats.Length>0){
			//Level Iterierung Up
			if(Input.GetMouseButtonUp(0)) {
				if(IterateUp != null && IterateUp.texture != null && IterateUp.texture.HitTest(Input.mousePosition))
				{
					// Wraps forward: with 5 entries, index 4 becomes (4+1)%5 = 0.
					activeLevel = (activeLevel+1)%LevelProps.Stats.Length;
					RefreshInfo();
				}
			}
			
			//Level Iterierung Down
			if(Input.GetMouseButtonUp(0)) {
				if(IterateDown != null && IterateDown.texture != null && IterateDown.texture.HitTest(Input.mousePosition))
				{
					// C# % keeps the sign of the dividend, so from index 0 with 5 entries (0-1)%5
					// is -1, and the next step adds 5 to reach 4.
					activeLevel = (activeLevel-1)%LevelProps.Stats.Length;
					if(activeLevel<0){
						activeLevel+=LevelProps.Stats.Length;
					}
					RefreshInfo();
				}
			}
		}
		
		//Level Start
		if(Input.GetMouseButtonUp(0)) {
			// A disabled start texture ignores clicks; the lock overlay checks further down react
			// to them instead.
			if(StartLevel != null && StartLevel.texture != null && StartLevel.texture.HitTest(Input.mousePosition) && StartLevel.texture.enabled)
			{

				//Letzten Treffer speichern.
				PlayerPrefs.SetInt("comes_from",0);
				PlayerPrefs.SetInt("last_selected_level",activeLevel);

				// Both mode flags are written on every start, so the loaded track sees exactly one
				// mode flag set for junk or inverse and none for basic.
				PlayerPrefs.SetInt("StartAsJunkmode",0);
				PlayerPrefs.SetInt("StartAsInversemode",0);
				// Only the presence of the FirstStart key matters. The first launch of a mode goes
				// through the FirstStartHelp load string, with FirstStartState naming the mode (1
				// basic, 2 junk, 3 inverse) and ContinueLoadingID holding the track id. Later
				// launches pass TrackID_<id> straight to the loader scene.
				if(!PlayerPrefs.HasKey("FirstStartBasic")){
					PlayerPrefs.SetInt("FirstStartState",1);
					PlayerPrefs.SetInt("ContinueLoadingID",LevelProps.Stats[activeLevel].TrackIdNum);
					PlayerPrefs.SetInt("FirstStartBasic",1);
					LevelProps.setLoadString("FirstStartHelp");
					Application.LoadLevel("loader");
				}else{
					LevelProps.setLoadString("TrackID_"+LevelProps.Stats[activeLevel].TrackIdNum);
					Application.LoadLevel("loader");
				}
			}
		}


		//Start in JunkMode!
		if(Input.GetMouseButtonUp(0)) {
			if(StartJunkmode != null && StartJunkmode.texture != null && StartJunkmode.texture.HitTest(Input.mousePosition) && StartJunkmode.texture.enabled)
			{

				//Letzten Treffer speichern.
				PlayerPrefs.SetInt("comes_from",0);
				PlayerPrefs.SetInt("last_selected_level",activeLevel);

				PlayerPrefs.SetInt("StartAsJunkmode",1);
				PlayerPrefs.SetInt("StartAsInversemode",0);
				if(!PlayerPrefs.HasKey("FirstStartJunk")){
					PlayerPrefs.SetInt("FirstStartState",2);
					PlayerPrefs.SetInt("ContinueLoadingID",LevelProps.Stats[activeLevel].TrackIdNum);
					// The stored value 0 has no effect here, since only HasKey is checked before
					// this branch.
					PlayerPrefs.SetInt("FirstStartJunk",0);
					LevelProps.setLoadString("FirstStartHelp");
					Application.LoadLevel("loader");
				}else{
					LevelProps.setLoadString("TrackID_"+LevelProps.Stats[activeLevel].TrackIdNum);
					Application.LoadLevel("loader");
				}
			}
		}
		
		//Level Start in Inverse-Mode
		if(Input.GetMouseButtonUp(0)) {
			if(StartInversemode != null && StartInversemode.texture != null && StartInversemode.texture.HitTest(Input.mousePosition) && StartInversemode.texture.enabled)
			{

				//Letzten Treffer speichern.
				PlayerPrefs.SetInt("comes_from",0);
				PlayerPrefs.SetInt("last_selected_level",activeLevel);

				PlayerPrefs.SetInt("StartAsJunkmode",0);
				PlayerPrefs.SetInt("StartAsInversemode",1);
				if(!PlayerPrefs.HasKey("FirstStartInverse")){
					PlayerPrefs.SetInt("FirstStartState",3);
					PlayerPrefs.SetInt("ContinueLoadingID",LevelProps.Stats[activeLevel].TrackIdNum);
					PlayerPrefs.SetInt("FirstStartInverse",0);
					LevelProps.setLoadString("FirstStartHelp");
					Application.LoadLevel("loader");
				}else{
					LevelProps.setLoadString("TrackID_"+LevelProps.Stats[activeLevel].TrackIdNum);
					Application.LoadLevel("loader");
				}
			}
		}


		//Lock verifikation für [BASIC-MODE]
		if(Input.GetMouseButtonUp(0)) {
			// A lock overlay only reacts while LevelLock has enabled it, and the click clip does
			// not restart while any clip on the hint is playing.
			if(lockGUI.DisabledStart.enabled && lockGUI.DisabledStart.HitTest(Input.mousePosition) && !lockGUI.HintLockStart.animation.isPlaying)
			{
				lockGUI.HintLockStart.animation.Play("hint_lock_clicked");
			}
		}
		
		//Lock verifikation für [JUNK-MODE]
		if(Input.GetMouseButtonUp(0)) {
			if(lockGUI.DisabledJunk.enabled && lockGUI.DisabledJunk.HitTest(Input.mousePosition) && !lockGUI.HintLockJunk.animation.isPlaying)
			{
				lockGUI.HintLockJunk.animation.Play("hint_lock_clicked");
			}
		}
		
		//Lock verifikation für [INVERSE-MODE]
		if(Input.GetMouseButtonUp(0)) {
			if(lockGUI.DisabledInverse.enabled && lockGUI.DisabledInverse.HitTest(Input.mousePosition) && !lockGUI.HintLockInverse.animation.isPlaying)
			{
				lockGUI.HintLockInverse.animation.Play("hint_lock_clicked");
			}
		}

		//Para back
		if(Input.GetKeyUp(KeyCode.Escape)){

			//Letzten Treffer speichern.
			PlayerPrefs.SetInt("comes_from",1);
			// Escape saves the same two keys as the back button before returning to MainMenu.
			PlayerPrefs.SetInt("last_selected_level",activeLevel);

			Application.LoadLevel("MainMenu");
		}

		// Restarts the condition-time cycle in the frame after the previous pass ends.
		if(swaped){
			swaped=false;
			StartCoroutine(SwapConditionTimes());
		}
	}



	/// <summary>
	/// Rewrites every label, record icon, star row and lock for the entry at activeLevel; it is
	/// called from Start and after each level change, and needs activeLevel to be a valid index
	/// into LevelProps.Stats.
	/// </summary>
	void RefreshInfo(){

		// Shows the one-based number with at least two digits: index 0 prints 01, index 11 prints
		// 12.
		IterateText.text = String.Format("{0:00}",activeLevel+1);
		
		//Bronze Zeit ausgeben
		if(LevelProps.Stats[activeLevel].TimeBasicBronze>0){
			// Times are in seconds, and the mm:ss:fff format drops whole hours, so 75.5 prints
			// 01:15:500 and 3700 prints 01:40:000; 0 or less prints no time!. SwapConditionTimes
			// rewrites these same three labels on its own schedule.
			TimeSpan time = TimeSpan.FromSeconds(LevelProps.Stats[activeLevel].TimeBasicBronze);
			propertyOut.OutTimeBronze.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
		}else{
			propertyOut.OutTimeBronze.text = "no time!";
		}
		
		//Silber Zeit ausgeben
		if(LevelProps.Stats[activeLevel].TimeBasicSilver>0){
			TimeSpan time = TimeSpan.FromSeconds(LevelProps.Stats[activeLevel].TimeBasicSilver);
			propertyOut.OutTimeSilver.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
		}else{
			propertyOut.OutTimeSilver.text = "no time!";
		}
		
		//Gold Zeit ausgeben
		if(LevelProps.Stats[activeLevel].TimeBasicGold>0){
			TimeSpan time = TimeSpan.FromSeconds(LevelProps.Stats[activeLevel].TimeBasicGold);
			propertyOut.OutTimeGold.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
		}else{
			propertyOut.OutTimeGold.text = "no time!";
		}

		//Autor Records
		if(LevelProps.Stats[activeLevel].AutorTime>0){
			TimeSpan time = TimeSpan.FromSeconds(LevelProps.Stats[activeLevel].AutorTime);
			propertyOut.OutAutorTime.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
		}else{
			propertyOut.OutAutorTime.text = "no time!";
		}

		
		//Players Personal Best
		string BESTTIME = "TrackID_"+LevelProps.Stats[activeLevel].TrackIdNum+"_playersBestTime";
		string SUCCESSTIME = "TrackID_"+LevelProps.Stats[activeLevel].TrackIdNum+"_playersSuccessTime";
		if(PlayerPrefs.HasKey(BESTTIME)){
			propertyOut.OutPlayersBestTime.enabled=true;
			BestTime.enabled=false;
			AutorBeaten.enabled=true;
			TimeSpan time = TimeSpan.FromSeconds(PlayerPrefs.GetFloat(BESTTIME));
			propertyOut.OutPlayersBestTime.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
		}else if(PlayerPrefs.HasKey(SUCCESSTIME)){
			propertyOut.OutPlayersBestTime.enabled=true;
			AutorBeaten.enabled=false;
			BestTime.enabled=true;
			TimeSpan time = TimeSpan.FromSeconds(PlayerPrefs.GetFloat(SUCCESSTIME));
			propertyOut.OutPlayersBestTime.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
		}else{
			propertyOut.OutPlayersBestTime.enabled=false;
			AutorBeaten.enabled=false;
			BestTime.enabled=false;
		}

		//Difficulty
		propertyOut.OutDifficulty.text = LevelProps.Stats[activeLevel].difficulty.ToString();
		// Undemanding gets grey; every other difficulty sets its own colour.
		if(LevelProps.Stats[activeLevel].difficulty == LevelInfo.Difficulty.Undemanding){propertyOut.OutDifficulty.material.color = new Color(0.5f,0.5f,0.5f,1f);}
		if(LevelProps.Stats[activeLevel].difficulty == LevelInfo.Difficulty.Easy){propertyOut.OutDifficulty.material.color = new Color(0.6f,0.85f,0.3f,1f);}
		if(LevelProps.Stats[activeLevel].difficulty == LevelInfo.Difficulty.Moderate){propertyOut.OutDifficulty.material.color = new Color(0.9f,0.9f,0.9f,1f);}
		if(LevelProps.Stats[activeLevel].difficulty == LevelInfo.Difficulty.Challenging){propertyOut.OutDifficulty.material.color = new Color(0.95f,0.8f,0.05f,1f);}
		if(LevelProps.Stats[activeLevel].difficulty == LevelInfo.Difficulty.Hard){propertyOut.OutDifficulty.material.color = new Color(1f,0.465f,0f,1f);}
		if(LevelProps.Stats[activeLevel].difficulty == LevelInfo.Difficulty.VeryHard){propertyOut.OutDifficulty.material.color = new Color(1f,0f,0.2f,1f);}
		if(LevelProps.Stats[activeLevel].difficulty == LevelInfo.Difficulty.Impossible){propertyOut.OutDifficulty.material.color = new Color(0.7f,0.2f,0.9f,1f);}

		//Trackmode
		propertyOut.OutTyp.text = LevelProps.Stats[activeLevel].trackTyp.ToString();
		// The round count is shown only for Cycle tracks; any other track type prints none.
		if(LevelProps.Stats[activeLevel].trackTyp == LevelInfo.TrackTyp.Cycle){
			propertyOut.OutRounds.text = LevelProps.Stats[activeLevel].Rounds.ToString();
		}else{
			propertyOut.OutRounds.text = "none";
		}

		//Cones
		propertyOut.OutConeBronze.text = LevelProps.Stats[activeLevel].ConesBronze.ToString();
		propertyOut.OutConeSilver.text = LevelProps.Stats[activeLevel].ConesSilver.ToString();
		// The gold label shows one less than the stored ConesGold, so a stored 5 prints 4; bronze
		// and silver print as stored.
		propertyOut.OutConeGold.text = (LevelProps.Stats[activeLevel].ConesGold-1).ToString();
		
		// trackId only feeds the log messages below.
		string trackId = "TrackID_"+LevelProps.Stats[activeLevel].TrackIdNum;

		//BASIC-MODE Star Erkennung
		string playerStateHardBasic = "TrackID_"+LevelProps.Stats[activeLevel].TrackIdNum+"_hasBasicState";
		// A missing key and a stored 0 both hide all three stars; 1 to 3 show and animate that
		// many stars starting at index 0. Any other stored value matches no branch and leaves the
		// stars as the previous entry left them.
		if(PlayerPrefs.HasKey(playerStateHardBasic)){
			currentStateBasic=PlayerPrefs.GetInt(playerStateHardBasic);
			if(currentStateBasic==0){
				StarsBasic[0].enabled=false;
				StarsBasic[1].enabled=false;
				StarsBasic[2].enabled=false;
				Debug.Log("[BASIC-MODE]: No record @ '"+trackId+"' available.");
			}
			if(currentStateBasic==1){
				StarsBasic[0].enabled=true;
				StarsBasic[0].animation.Play(animName);
				StarsBasic[1].enabled=false;
				StarsBasic[2].enabled=false;
			}
			if(currentStateBasic==2){
				StarsBasic[0].enabled=true;
				StarsBasic[0].animation.Play(animName);
				StarsBasic[1].enabled=true;
				StarsBasic[1].animation.Play(animName);
				StarsBasic[2].enabled=false;
			}
			if(currentStateBasic==3){
				StarsBasic[0].enabled=true;
				StarsBasic[0].animation.Play(animName);
				StarsBasic[1].enabled=true;
				StarsBasic[1].animation.Play(animName);
				StarsBasic[2].enabled=true;
				StarsBasic[2].animation.Play(animName);
			}
			Debug.Log("[BASIC-MODE]: Your Score is "+currentStateBasic+"/3 @ '"+trackId+"'.");
		}else{
			StarsBasic[0].enabled=false;
			StarsBasic[1].enabled=false;
			StarsBasic[2].enabled=false;
			Debug.Log("[BASIC-MODE]: No savegame for '"+trackId+"' available!");
		}
		
		
		
		//JUNK-MODE Star Erkennung
		string playerStateHardJunk = "TrackID_"+LevelProps.Stats[activeLevel].TrackIdNum+"_hasJunkState";
		// Same rating rule as basic mode, read from the junk key.
		if(PlayerPrefs.HasKey(playerStateHardJunk)){
			currentStateJunk=PlayerPrefs.GetInt(playerStateHardJunk);
			if(currentStateJunk==0){
				StarsJunk[0].enabled=false;
				StarsJunk[1].enabled=false;
				StarsJunk[2].enabled=false;
				Debug.Log("[JUNK-MODE]: No record @ '"+trackId+"' available.");
			}
			if(currentStateJunk==1){
				StarsJunk[0].enabled=true;
				StarsJunk[0].animation.Play(animName);
				StarsJunk[1].enabled=false;
				StarsJunk[2].enabled=false;
			}
			if(currentStateJunk==2){
				StarsJunk[0].enabled=true;
				StarsJunk[0].animation.Play(animName);
				StarsJunk[1].enabled=true;
				StarsJunk[1].animation.Play(animName);
				StarsJunk[2].enabled=false;
			}
			if(currentStateJunk==3){
				StarsJunk[0].enabled=true;
				StarsJunk[0].animation.Play(animName);
				StarsJunk[1].enabled=true;
				StarsJunk[1].animation.Play(animName);
				StarsJunk[2].enabled=true;
				StarsJunk[2].animation.Play(animName);
			}
			Debug.Log("[JUNK-MODE]: Your Score is "+currentStateJunk+"/3 @ '"+trackId+"'.");
		}else{
			StarsJunk[0].enabled=false;
			StarsJunk[1].enabled=false;
			StarsJunk[2].enabled=false;
			Debug.Log("[JUNK-MODE]: No savegame for '"+trackId+"' available!");
		}
		
		
		
		//INVERSE-MODE Star Erkennung
		string playerStateHard = "TrackID_"+LevelProps.Stats[activeLevel].TrackIdNum+"_hasInverseState";
		// Same rating rule, read from the inverse key; its log lines use the HARD-MODE tag.
		if(PlayerPrefs.HasKey(playerStateHard)){
			currentStateHard=PlayerPrefs.GetInt(playerStateHard);
			if(currentStateHard==0){
				StarsInverse[0].enabled=false;
				StarsInverse[1].enabled=false;
				StarsInverse[2].enabled=false;
				Debug.Log("[HARD-MODE]: No record @ '"+trackId+"' available.");
			}
			if(currentStateHard==1){
				StarsInverse[0].enabled=true;
				StarsInverse[0].animation.Play(animName);
				StarsInverse[1].enabled=false;
				StarsInverse[2].enabled=false;
			}
			if(currentStateHard==2){
				StarsInverse[0].enabled=true;
				StarsInverse[0].animation.Play(animName);
				StarsInverse[1].enabled=true;
				StarsInverse[1].animation.Play(animName);
				StarsInverse[2].enabled=false;
			}
			if(currentStateHard==3){
				StarsInverse[0].enabled=true;
				StarsInverse[0].animation.Play(animName);
				StarsInverse[1].enabled=true;
				StarsInverse[1].animation.Play(animName);
				StarsInverse[2].enabled=true;
				StarsInverse[2].animation.Play(animName);
			}
			Debug.Log("[HARD-MODE]: Your Score is "+currentStateHard+"/3 @ '"+trackId+"'.");
		}else{
			StarsInverse[0].enabled=false;
			StarsInverse[1].enabled=false;
			StarsInverse[2].enabled=false;
			Debug.Log("[HARD-MODE]: No savegame for '"+trackId+"' available!");
		}
		
		//Required Level Locked
		if(LockLevel){LevelLock();}
	}
	
	
	/// <summary>
	/// Runs one pass of the condition cycle: basic times show for 3 seconds, then junk and inverse
	/// times show for 3 seconds each, but only if their start buttons are enabled at that moment.
	/// Each step reads activeLevel afresh, so after a level change mid-pass the new entry appears
	/// from the next step. Setting swaped at the end lets Update start the next pass, so with both
	/// modes locked the basic page is rewritten every 3 seconds.
	/// </summary>
	IEnumerator SwapConditionTimes() {

		//Overview of [BASIC-MODE]
		propertyOut.OutConditionCaption.text = "Basic Conditions";

		//Bronze Zeit ausgeben
		if(LevelProps.Stats[activeLevel].TimeBasicBronze>0){
			TimeSpan time = TimeSpan.FromSeconds(LevelProps.Stats[activeLevel].TimeBasicBronze);
			propertyOut.OutTimeBronze.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
		}else{
			propertyOut.OutTimeBronze.text = "no time!";
		}
		
		//Silber Zeit ausgeben
		if(LevelProps.Stats[activeLevel].TimeBasicSilver>0){
			TimeSpan time = TimeSpan.FromSeconds(LevelProps.Stats[activeLevel].TimeBasicSilver);
			propertyOut.OutTimeSilver.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
		}else{
			propertyOut.OutTimeSilver.text = "no time!";
		}
		
		//Gold Zeit ausgeben
		if(LevelProps.Stats[activeLevel].TimeBasicGold>0){
			TimeSpan time = TimeSpan.FromSeconds(LevelProps.Stats[activeLevel].TimeBasicGold);
			propertyOut.OutTimeGold.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
		}else{
			propertyOut.OutTimeGold.text = "no time!";
		}
		
		// WaitForSeconds uses scaled time; Start forces timeScale to 1, so each page stays for 3
		// seconds.
		yield return new WaitForSeconds(3);
		
		
		
		//Overview of [JUNK-MODE]
		if(StartJunkmode.texture.enabled){
			Debug.Log("Continue conditions swaping to junkmode.");
			propertyOut.OutConditionCaption.text = "Junk Conditions";

			//Bronze Zeit ausgeben
			if(LevelProps.Stats[activeLevel].TimeJunkBronze>0){
				TimeSpan time = TimeSpan.FromSeconds(LevelProps.Stats[activeLevel].TimeJunkBronze);
				propertyOut.OutTimeBronze.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
			}else{
				propertyOut.OutTimeBronze.text = "no time!";
			}
			
			//Silber Zeit ausgeben
			if(LevelProps.Stats[activeLevel].TimeJunkSilver>0){
				TimeSpan time = TimeSpan.FromSeconds(LevelProps.Stats[activeLevel].TimeJunkSilver);
				propertyOut.OutTimeSilver.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
			}else{
				propertyOut.OutTimeSilver.text = "no time!";
			}
			
			//Gold Zeit ausgeben
			if(LevelProps.Stats[activeLevel].TimeJunkGold>0){
				TimeSpan time = TimeSpan.FromSeconds(LevelProps.Stats[activeLevel].TimeJunkGold);
				propertyOut.OutTimeGold.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
			}else{
				propertyOut.OutTimeGold.text = "no time!";
			}
			yield return new WaitForSeconds(3);
		}



		//Overview of [INVERSE-MODE]
		if(StartInversemode.texture.enabled){

			Debug.Log("Continue conditions swaping to overrun mode.");
			// The inverse mode is captioned Overrun here and reads the TimeOverrun fields.
			propertyOut.OutConditionCaption.text = "Overrun Conditions";

			//Bronze Zeit ausgeben
			if(LevelProps.Stats[activeLevel].TimeOverrunBronze>0){
				TimeSpan time = TimeSpan.FromSeconds(LevelProps.Stats[activeLevel].TimeOverrunBronze);
				propertyOut.OutTimeBronze.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
			}else{
				propertyOut.OutTimeBronze.text = "no time!";
			}
			
			//Silber Zeit ausgeben
			if(LevelProps.Stats[activeLevel].TimeOverrunSilver>0){
				TimeSpan time = TimeSpan.FromSeconds(LevelProps.Stats[activeLevel].TimeOverrunSilver);
				propertyOut.OutTimeSilver.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
			}else{
				propertyOut.OutTimeSilver.text = "no time!";
			}
			
			//Gold Zeit ausgeben
			if(LevelProps.Stats[activeLevel].TimeOverrunGold>0){
				TimeSpan time = TimeSpan.FromSeconds(LevelProps.Stats[activeLevel].TimeOverrunGold);
				propertyOut.OutTimeGold.text = String.Format("{0:00}:{1:00}:{2:000}",time.Minutes,time.Seconds,time.Milliseconds);
			}else{
				propertyOut.OutTimeGold.text = "no time!";
			}
			yield return new WaitForSeconds(3);

			Debug.Log("Continue conditions swaping to basic mode.");
		}

		// Setting the flag hands control back to Update, which starts the next pass.
		swaped = true;
	}


	//Lock Level
	private void LevelLock(){
		
		// For every entry but the first, basic mode needs a rating above 0 on the track whose id
		// is one less than this track's id. Junk mode needs a basic rating of 2 or more on this
		// track, and inverse mode needs a junk rating above 0. GetInt returns 0 for a missing key,
		// so unplayed tracks stay locked. Example: for track 7, with track 6 basic at 1, track 7
		// basic at 2 and junk at 0, basic and junk are open and inverse is locked.
		if(activeLevel>=1){
			StartLevel.texture.enabled=StartLevel.caption.enabled=PlayerPrefs.GetInt("TrackID_"+(LevelProps.Stats[activeLevel].TrackIdNum-1)+"_hasBasicState") > 0;
			StartJunkmode.texture.enabled=StartJunkmode.caption.enabled=PlayerPrefs.GetInt("TrackID_"+LevelProps.Stats[activeLevel].TrackIdNum+"_hasBasicState") > 1;
			StartInversemode.texture.enabled=StartInversemode.caption.enabled=PlayerPrefs.GetInt("TrackID_"+LevelProps.Stats[activeLevel].TrackIdNum+"_hasJunkState") > 0;
		}else{
			//Always unlock first lvl
			StartLevel.texture.enabled=true;
			// The first entry's basic mode is always open; its other two modes follow the same
			// rules as any other entry.
			StartLevel.caption.enabled=true;
			StartJunkmode.texture.enabled=StartJunkmode.caption.enabled=PlayerPrefs.GetInt("TrackID_"+LevelProps.Stats[activeLevel].TrackIdNum+"_hasBasicState") > 1;
			StartInversemode.texture.enabled=StartInversemode.caption.enabled=PlayerPrefs.GetInt("TrackID_"+LevelProps.Stats[activeLevel].TrackIdNum+"_hasJunkState") > 0;
		}

		//Show lock of the first locked mode
		if(!StartLevel.texture.enabled){
			// Only the first locked mode, in the order basic, junk, inverse, gets its overlay and
			// hint; the others are hidden, so in the example above only the inverse lock shows.
			lockGUI.DisabledStart.enabled=true;
			lockGUI.HintLockStart.enabled=true;
			lockGUI.HintLockStart.animation.Play("hint_lock");
			lockGUI.DisabledJunk.enabled=lockGUI.DisabledInverse.enabled=false;
			lockGUI.HintLockJunk.enabled=lockGUI.HintLockInverse.enabled=false;
		}else if(!StartJunkmode.texture.enabled){
			lockGUI.DisabledJunk.enabled=true;
			lockGUI.HintLockJunk.enabled=true;
			lockGUI.HintLockJunk.animation.Play("hint_lock");
			lockGUI.DisabledStart.enabled=lockGUI.DisabledInverse.enabled=false;
			lockGUI.HintLockInverse.enabled=lockGUI.HintLockStart.enabled=false;
		}else if(!StartInversemode.texture.enabled){
			lockGUI.DisabledInverse.enabled=true;
			lockGUI.HintLockInverse.enabled=true;
			lockGUI.HintLockInverse.animation.Play("hint_lock");
			lockGUI.DisabledStart.enabled=lockGUI.DisabledJunk.enabled=false;
			lockGUI.HintLockJunk.enabled=lockGUI.HintLockStart.enabled=false;
		}else{
			// With all three modes open, every overlay and hint is hidden.
			lockGUI.DisabledStart.enabled=lockGUI.DisabledJunk.enabled=lockGUI.DisabledInverse.enabled=false;
			lockGUI.HintLockJunk.enabled=lockGUI.HintLockInverse.enabled=lockGUI.HintLockStart.enabled=false;
		}
	}

	/// <summary>
	/// Groups the lock overlays and hint graphics for each mode: Update checks clicks on the
	/// overlay, and the hint carries the hint_lock and hint_lock_clicked clips. Serializable so
	/// Unity shows and saves the group in the inspector.
	/// </summary>
	[Serializable]
	public class LockGUI
	{
		public GUITexture DisabledStart;
		public GUITexture DisabledJunk;
		public GUITexture DisabledInverse;
		public GUITexture HintLockStart;
		public GUITexture HintLockJunk;
		public GUITexture HintLockInverse;
		public GUITexture LockIsDisabled;
	}

	/// <summary>
	/// Pairs a clickable texture with its caption; LevelLock enables both together, while hit tests
	/// use the texture only.
	/// </summary>
	[Serializable]
	public class BaseButton
	{
		public GUITexture texture;
		public GUIText caption;
	}

	/// <summary>
	/// Output labels filled by RefreshInfo; the caption and the three time labels are shared with
	/// SwapConditionTimes, which overwrites them during each pass.
	/// </summary>
	[Serializable]
	public class PropertyOut
	{
		public GUIText OutDifficulty;
		public GUIText OutTyp;
		public GUIText OutRounds;
		public GUIText OutAutorTime;
		public GUIText OutPlayersBestTime;
		public GUIText OutConditionCaption;
		public GUIText OutConeGold;
		public GUIText OutConeSilver;
		public GUIText OutConeBronze;
		public GUIText OutTimeGold;
		public GUIText OutTimeSilver;
		public GUIText OutTimeBronze;
	}
}
