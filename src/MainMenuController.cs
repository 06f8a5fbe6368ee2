/*
 * Drives the main menu. Start fills in missing settings with defaults, hides the options and
 * credits dialogs, writes the version label and copies each stored setting into a 0/1 state field.
 * Update polls mouse releases over enabled GUITextures and switches between the base buttons, the
 * options dialog and the credits dialog by enabling and disabling textures, so those enabled flags
 * also record which screen is showing. Each option click flips its state field and its PlayerPrefs
 * key together through Toggle, then RefreshStats redraws the active markers. Closing options after
 * a shadow or anti-aliasing change reloads through the "loader" scene, since LoadingController
 * sets the quality level from those two keys.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {

	public float version = 0.0f;
	public BackLink useBackLink;
	public enum BackLink { GooglePlay, SlideMe, QuasavioWebsite }

	[System.Serializable] public class BaseButton{
		public GUITexture texture;
		public GUIText caption;
	}
	public BaseButton StartButton;
	public BaseButton OptionsButton;
	public BaseButton CreditsButton;

	public BaseButton CreditsDialog;
	public BaseButton CreditsDialogQuit;

	public BaseButton DonationButton;

	[System.Serializable] public class Options{
		public GUITexture background;
		public GUITexture close;

		public GUITexture soundFx;
		public GUITexture soundFxActive;
		public GUITexture soundMusicTrack;
		public GUITexture soundMusicTrackActive;		
		public GUITexture soundMusicMenu;
		public GUITexture soundMusicMenuActive;



		public GUITexture shadow;
		public GUITexture steerSizeActive;
		public GUITexture aa;
		public GUITexture steerTypActive;
		public GUITexture extra;
		public GUITexture ghost;
		public GUITexture ghostActive;
		public GUITexture trail;
		public GUITexture trailActive;

	}
	public Options OptionsDialog;
	

	/// <summary>
	/// Each state field holds 0 or 1 and mirrors its PlayerPrefs key; Toggle keeps the two in step.
	/// </summary>
	private 	int soundFxState = 0;
	private 	int soundMusicTrackState = 0;
	private 	int soundMusicMenuState = 0;

	private 	int qualityShadowState = 0;
	private 	int qualityAaState = 0;

	private 	int ghostState = 0;
	private 	int trailState = 0;



	/// <summary>
	/// Snapshot of the shadow and aa settings taken at Start; closing options compares against it
	/// to decide whether a reload is needed.
	/// </summary>
	private 	int shadowState = 0;
	private 	int aaState = 0;
	
	public GameObject MusicNode;
	private ContinuousMusicController menuMusicController;

	void Start(){
		// Time.timeScale is static and persists across scene loads, so a value left by an earlier
		// scene is reset here.
		if(Time.timeScale != 1){
			Time.timeScale = 1;
		}
		
		menuMusicController = MusicNode.GetComponent<ContinuousMusicController>();
		AudioListener.volume = 1;
		// first call handling.
		if(!PlayerPrefs.HasKey("settings_sound_effects")){
			// Each missing setting defaults to 1, meaning on; stored values are left alone.
			PlayerPrefs.SetInt("settings_sound_effects",1);
		}
		if(!PlayerPrefs.HasKey("settings_sound_music_menu")){
			PlayerPrefs.SetInt("settings_sound_music_menu",1);
		}
		if(!PlayerPrefs.HasKey("settings_sound_music")){
			PlayerPrefs.SetInt("settings_sound_music",1);
		}
		if(!PlayerPrefs.HasKey("settings_shadow")){
			PlayerPrefs.SetInt("settings_shadow",1);
		}
		if(!PlayerPrefs.HasKey("settings_aa")){
			PlayerPrefs.SetInt("settings_aa",1);
		}
		if(!PlayerPrefs.HasKey("settings_gameplay_ghost")){
			PlayerPrefs.SetInt("settings_gameplay_ghost",1);
		}
		if(!PlayerPrefs.HasKey("settings_gameplay_trail")){
			PlayerPrefs.SetInt("settings_gameplay_trail",1);
		}
		// initialize callHelpState if not set yet
		if(!PlayerPrefs.HasKey("CallHelpState")){
			// This defaults to 0 while LoadingController's loader path defaults it to 3, so
			// whichever runs first without a stored value decides it.
			PlayerPrefs.SetInt("CallHelpState",0);
		}

		// Setup GUI Visibilty
		if(CreditsDialog.texture!=null)
			CreditsDialog.texture.enabled = false;
		if(CreditsDialogQuit.texture!=null)
			CreditsDialogQuit.texture.enabled = false;

		// Hides the whole options dialog, both buttons and markers, and shows the base buttons.
		HideOptionsGUI(true,true);
		HideBaseGUI(false);

		// write version label
		string suffix = string.Empty;
		// The suffix marks the link target: with version 1.2 and GooglePlay the label reads "v.
		// 1.2G".
		switch (useBackLink){
			case BackLink.GooglePlay:
				suffix = "G";
				break;
			case BackLink.SlideMe:
				suffix = "S";
				break;
			case BackLink.QuasavioWebsite:
				suffix = "HL";
				break;
			default:
				suffix = "HL";
				break;
		}
		GameObject.Find("version").guiText.text = "v. "+version+suffix;

		// Refresh all initial menu states.
		soundFxState = PlayerPrefs.GetInt("settings_sound_effects");
		soundMusicTrackState = PlayerPrefs.GetInt("settings_sound_music");
		soundMusicMenuState = PlayerPrefs.GetInt("settings_sound_music_menu");
		qualityShadowState = PlayerPrefs.GetInt("settings_shadow");
		qualityAaState = PlayerPrefs.GetInt("settings_aa");
		ghostState = PlayerPrefs.GetInt("settings_gameplay_ghost");
		trailState = PlayerPrefs.GetInt("settings_gameplay_trail");
		
		shadowState = qualityShadowState;
		aaState = qualityAaState;
	}

	void Update(){
		// base Buttons actions
		if(Input.GetMouseButtonUp(0) && StartButton!=null && StartButton.texture != null && StartButton.texture.HitTest(Input.mousePosition) && StartButton.texture.enabled){
			PlayerPrefs.SetInt("comes_from",1);
			Application.LoadLevel("SelectMenu");
		}
		if(Input.GetMouseButtonUp(0) && DonationButton!=null && DonationButton.texture != null && DonationButton.texture.HitTest(Input.mousePosition) && DonationButton.texture.enabled){
			// Opens the link chosen by useBackLink, the same choice LoadingController uses for its
			// ad; the default case matches the website choice.
			switch (useBackLink){
				case BackLink.GooglePlay:
					Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
					break;
				case BackLink.SlideMe:
					Application.OpenURL("http://slideme.org/user/examplegames");
					break;
				case BackLink.QuasavioWebsite:
					Application.OpenURL("http://www.examplegames.example");
					break;
				default:
					Application.OpenURL("http://www.examplegames.example");
					break;
			}

		}

		// Options Dialog GUITexture Actions
		// open options dialog
		if (Input.GetMouseButtonUp(0) && OptionsButton!=null && OptionsButton.texture!=null && OptionsButton.texture.HitTest(Input.mousePosition) && OptionsButton.texture.enabled) {
			// HideOptionsGUI(false,false) turns every active marker on, so RefreshStats must run
			// after it to hide the markers whose setting is 0.
			HideBaseGUI(true);
			HideOptionsGUI(false,false);
			RefreshStats();
		}
		// GUITexture <settings_sound_effects> 
		if (Input.GetMouseButtonUp(0) && OptionsDialog.soundFx!=null && OptionsDialog.soundFx.texture!=null && OptionsDialog.soundFx.HitTest(Input.mousePosition) && OptionsDialog.soundFx.enabled) {
			Toggle(ref soundFxState,"settings_sound_effects");
			RefreshStats();
		}
		// GUITexture  <settings_sound_music> 
		if (Input.GetMouseButtonUp(0) && OptionsDialog.soundMusicTrack!=null && OptionsDialog.soundMusicTrack.texture!=null && OptionsDialog.soundMusicTrack.HitTest(Input.mousePosition) && OptionsDialog.soundMusicTrack.enabled) {
			Toggle(ref soundMusicTrackState,"settings_sound_music");
			RefreshStats();
		}
		// GUITexture <settings_sound_music_menu> 
		if (Input.GetMouseButtonUp(0) && OptionsDialog.soundMusicMenu!=null && OptionsDialog.soundMusicMenu.texture!=null && OptionsDialog.soundMusicMenu.HitTest(Input.mousePosition) && OptionsDialog.soundMusicMenu.enabled) {
			Toggle(ref soundMusicMenuState,"settings_sound_music_menu");
			menuMusicController.initCheck = true;
			RefreshStats();
		}
		// GUITexture <settings_shadow> 
		if (Input.GetMouseButtonUp(0) && OptionsDialog.shadow!=null && OptionsDialog.shadow.texture!=null && OptionsDialog.shadow.HitTest(Input.mousePosition) && OptionsDialog.shadow.enabled) {
			Toggle(ref qualityShadowState,"settings_shadow");
			RefreshStats();
		}
		// GUITexture  <settings_aa> 
		if (Input.GetMouseButtonUp(0) && OptionsDialog.aa!=null && OptionsDialog.aa.texture!=null && OptionsDialog.aa.HitTest(Input.mousePosition) && OptionsDialog.aa.enabled) {
			Toggle(ref qualityAaState,"settings_aa");
			RefreshStats();
		}
		// GUITexture  <settings_gameplay_ghost> 
		if (Input.GetMouseButtonUp(0) && OptionsDialog.ghost!=null && OptionsDialog.ghost.texture!=null && OptionsDialog.ghost.HitTest(Input.mousePosition) && OptionsDialog.ghost.enabled) {
			Toggle(ref ghostState,"settings_gameplay_ghost");
			RefreshStats();
		}
		// GUITexture  <settings_gameplay_trail> 
		if (Input.GetMouseButtonUp(0) && OptionsDialog.trail!=null && OptionsDialog.trail.texture!=null && OptionsDialog.trail.HitTest(Input.mousePosition) && OptionsDialog.trail.enabled) {
			Toggle(ref trailState,"settings_gameplay_trail");
			RefreshStats();
		}
		// CLOSE DIALOG
		if (Input.GetMouseButtonUp(0) && OptionsDialog.close!=null && OptionsDialog.close.texture!=null && OptionsDialog.close.HitTest(Input.mousePosition) && OptionsDialog.close.enabled) {

			// A changed shadow or aa setting reloads through the loader scene so the quality level
			// is applied again; toggling a value twice makes it equal to the snapshot and skips
			// the reload.
			if(shadowState!=qualityShadowState || aaState!=qualityAaState){

				LevelProps.setLoadString("MainMenu");
				Application.LoadLevel("loader");
			}

			// Restores the base buttons and hides the whole dialog; these lines also run when a
			// reload was just requested.
			HideBaseGUI(false);
			HideOptionsGUI(true,true);
		}

		// CREDITS DIALOG
		if (CreditsDialog.texture.enabled!=true && Input.GetMouseButtonUp(0) && CreditsButton!=null && CreditsButton.texture!=null && CreditsButton.texture.HitTest(Input.mousePosition) && CreditsButton.texture.enabled) {
			HideBaseGUI(true);
			CreditsDialog.texture.enabled = true;
			CreditsDialogQuit.texture.enabled = true;
		}
		// CREDITS DIALOG CLOSE
		if (CreditsDialog.texture.enabled==true && Input.GetMouseButtonUp(0) && CreditsDialogQuit!=null && CreditsDialogQuit.texture!=null && CreditsDialogQuit.texture.HitTest(Input.mousePosition) && CreditsDialogQuit.texture.enabled) {
			CreditsDialog.texture.enabled = false;
			CreditsDialogQuit.texture.enabled = false;
			HideBaseGUI(false);
		}
	}
	
	void Toggle(ref int keyValue,string keyString){
		// Any value other than 1 becomes 1 and 1 becomes 0, so a stored 2 toggles to 1; the ref
		// field and the pref are written together.
		keyValue = (keyValue == 1) ? 0 : 1;
		PlayerPrefs.SetInt(keyString,keyValue);
	}
	void RefreshStats(){
		// Shows each active marker only when its state is 1; steerSizeActive follows the shadow
		// setting and steerTypActive follows the aa setting.
		OptionsDialog.soundFxActive.enabled = (soundFxState==1);
		OptionsDialog.soundMusicTrackActive.enabled = (soundMusicTrackState==1);
		OptionsDialog.soundMusicMenuActive.enabled = (soundMusicMenuState==1);
		OptionsDialog.steerSizeActive.enabled = (qualityShadowState==1);
		OptionsDialog.steerTypActive.enabled = (qualityAaState==1);
		OptionsDialog.ghostActive.enabled = (ghostState==1);
		OptionsDialog.trailActive.enabled = (trailState==1);
	}
	/// <summary>
	/// Shows or hides the start, options and credits buttons together with their captions;
	/// DonationButton is not touched.
	/// </summary>
	void HideBaseGUI(bool hideAll){
		StartButton.texture.enabled = (!hideAll) ? true : false;
		StartButton.caption.enabled = (!hideAll) ? true : false;		
		OptionsButton.texture.enabled = (!hideAll) ? true : false;
		OptionsButton.caption.enabled = (!hideAll) ? true : false;
		CreditsButton.texture.enabled = (!hideAll) ? true : false;
		CreditsButton.caption.enabled = (!hideAll) ? true : false;
	}
	/// <summary>
	/// hideStatics covers the background, close button and option buttons; hideDynamics covers the
	/// active markers, which RefreshStats later sets one by one.
	/// </summary>
	void HideOptionsGUI(bool hideStatics, bool hideDynamics){
		OptionsDialog.background.enabled = (!hideStatics) ? true : false;
		OptionsDialog.close.enabled = (!hideStatics) ? true : false;
		OptionsDialog.soundFx.enabled = (!hideStatics) ? true : false;
		OptionsDialog.soundMusicTrack.enabled = (!hideStatics) ? true : false;	
		OptionsDialog.soundMusicMenu.enabled = (!hideStatics) ? true : false;	

		OptionsDialog.shadow.enabled = (!hideStatics) ? true : false;
		OptionsDialog.aa.enabled = (!hideStatics) ? true : false;
		OptionsDialog.extra.enabled = (!hideStatics) ? true : false;
		OptionsDialog.ghost.enabled = (!hideStatics) ? true : false;
		OptionsDialog.trail.enabled = (!hideStatics) ? true : false;
		
		OptionsDialog.soundFxActive.enabled = (!hideDynamics) ? true : false;
		OptionsDialog.soundMusicTrackActive.enabled = (!hideDynamics) ? true : false;	
		OptionsDialog.soundMusicMenuActive.enabled = (!hideDynamics) ? true : false;	

		OptionsDialog.steerSizeActive.enabled = (!hideDynamics) ? true : false;
		OptionsDialog.steerTypActive.enabled = (!hideDynamics) ? true : false;
		OptionsDialog.ghostActive.enabled = (!hideDynamics) ? true : false;
		OptionsDialog.trailActive.enabled = (!hideDynamics) ? true : false;
	}

}
