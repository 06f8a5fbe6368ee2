/*
 * Runs the splash screen: Start resets time scale and listener volume, hides the first notice and
 * makes the second transparent, then starts a chain of coroutines. After an optional delay it
 * waits for LogoB's animation to end, fades out both notices one second apart and loads the
 * loader_aml scene.
 */
using UnityEngine;
using System.Collections;

public class SplashController : MonoBehaviour {

	public GUITexture LogoA,LogoB,Notice,Notice2;
	public float animSpeed = 2.0f;
	public float StartOffsetTime = 1.0f;
    
	void Start () {
		// A timeScale left below 1 by an earlier scene would stretch every WaitForSeconds below.
		if (Time.timeScale != 1)
		{
			Time.timeScale = 1;
		}

		AudioListener.volume = 1;
		
		LogoA.animation[LogoA.animation.clip.name].speed = animSpeed;
		
		LogoB.animation[LogoB.animation.clip.name].speed = animSpeed;
		Notice.animation["notice_out"].speed = animSpeed;
		// Delay runs up to its first yield inside Start, so the first notice is shown again in
		// this same call.
		Notice.enabled = false;
		
		Notice2.animation["notice_out"].speed = animSpeed;
		Notice2.color = new Color(0.5f,0.5f,0.5f,0f);
		StartCoroutine(Delay());
	}
	
	public IEnumerator Delay() {
		Notice.enabled = true;
		
		if (StartOffsetTime > 0)
		{
			yield return new WaitForSeconds(StartOffsetTime);
		}
		
		StartCoroutine(StartEvent());
	}
	
	IEnumerator StartEvent()
	{
		// Polls once per frame until LogoB's animation is no longer playing.
		while (LogoB.animation.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(0.2f);

		Notice.animation.Play("notice_out");
		// Alpha 0.5 makes the second notice visible after starting at 0.
		Notice2.color = new Color(0.5f,0.5f,0.5f,0.5f);
		
		yield return new WaitForSeconds(1);
		
		Notice2.animation.Play("notice_out");
		
		yield return new WaitForSeconds(1);
		
		// Two seconds pass after the first notice starts fading before the next scene loads.
		Application.LoadLevel("loader_aml");
	}
}
