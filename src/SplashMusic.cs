/*
 * Sets this object's AudioSource volume from the saved menu-music preference when it starts.
 */
using UnityEngine;

public class SplashMusic : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// With no saved key, the volume is left unchanged.
		if(PlayerPrefs.HasKey("settings_sound_music_menu")){
			if(PlayerPrefs.GetInt("settings_sound_music_menu") != 0){
				audio.volume = 0.3f;	
			}else{
				audio.volume = 0;
			}
		}
	}
}
