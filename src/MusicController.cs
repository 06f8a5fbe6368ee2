/*
 * Plays looping background music unless the music setting is 0, storing 1 when the setting is
 * absent. Volume drops to zero once the LevelController reports success or failure. Without a
 * Player object the music object destroys itself.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
	
	private LevelController levelcontroller;
	
	void Start () {
		
		if(!PlayerPrefs.HasKey("settings_sound_music")){
			PlayerPrefs.SetInt("settings_sound_music", 1);
		}
		
		if(PlayerPrefs.GetInt("settings_sound_music") == 0) {
			GameObject.Destroy(gameObject);
		} else {
    		audio.loop = true;
        	audio.volume = 0.45f;
    		audio.pitch = 1f;
        	audio.Play(22050);
		}
		
		
		if(!GameObject.Find("Player")) {
			GameObject.Destroy(gameObject);
			Debug.LogError("Killed by: Didnt found the Player.");
			return;
		}
		
		levelcontroller = GameObject.Find("Player").GetComponent<LevelController>();
	}
	
	void Update () {
		if(levelcontroller.success || levelcontroller.failed){
			audio.volume = 0f;
		}
	}
}
