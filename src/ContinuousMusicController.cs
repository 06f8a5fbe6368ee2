/*
 * Keeps menu music continuous across scene loads by saving the playback time to PlayerPrefs on
 * every frame while a level loads, then seeking back to it on start; the music setting decides
 * whether playback begins.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class ContinuousMusicController : MonoBehaviour {
	
	private float musicTime;
	[HideInInspector]
	public bool initCheck = false;
	
	void Start() {
		audio.Stop();
		audio.volume = 0f;
		// A missing setting reads as 0, so music stays off until a non-zero value has been stored.
		bool initialyPlay= (PlayerPrefs.GetInt("settings_sound_music_menu") != 0);
		if(!PlayerPrefs.HasKey("AudioTimeStamp")){
			PlayerPrefs.SetFloat("AudioTimeStamp", 0f);
		}
		musicTime = PlayerPrefs.GetFloat("AudioTimeStamp");
		
		if(Application.loadedLevelName == "SelectMenu" || Application.loadedLevelName == "SelectionMenu_HD"){
			audio.volume = 0.2f;
		}else{
			audio.volume = 0.4f;
		}
		
		audio.time = musicTime;
		if(initialyPlay){audio.Play();}	
	}
	
	void Update() {
		
		// Nothing here sets this flag; once it is true, the next frame re-applies the stored
		// setting once and then clears the flag.
		if(initCheck){
			WatchMusicState();
			initCheck = false;
		}
		
		if(Application.isLoadingLevel == true){
			SaveMusicTimeStamp();
		}
	}
	
	private void WatchMusicState() {
		bool musicOn = (PlayerPrefs.GetInt("settings_sound_music_menu") != 0);
		if(musicOn == true){
			audio.Play();
		}else{
			audio.Pause();
		}
	}
	
	private void SaveMusicTimeStamp() {
		PlayerPrefs.SetFloat("AudioTimeStamp", audio.time);
	}

}
