/*
 * When the ghost setting is on and neither junk nor inverse mode is selected, finds the scene's
 * ghost body and wheel objects and plays a recorded animation clip on each. It gives them the
 * ghost material and starts a fade-in of that material's colour. Otherwise the ghost object
 * destroys itself. The trail is destroyed unless the trail setting is 1.
 */
using UnityEngine;
using System.Collections;

public class GhostController : MonoBehaviour {
	
	public	AnimationClip 	BodyClip;
	public	AnimationClip 	WheelsBackLeftClip;
	public	AnimationClip 	WheelsBackRightClip;
	public	AnimationClip 	WheelsFrontLeftClip;
	public	AnimationClip 	WheelsFrontRightClip;
	public  Material		GhostMaterial;
	public	TrailRenderer	trail;
	
	private GameObject 		body;
	private	GameObject 		wheelFL;
	private	GameObject 		wheelRL;
	private	GameObject 		wheelFR;
	private	GameObject 		wheelRR;

	
	void Start () {
		// PlayerPrefs.GetInt returns 0 for a missing key, so with no saved ghost setting the ghost
		// stays off.
		bool isGhost = PlayerPrefs.GetInt("settings_gameplay_ghost") == 1 && PlayerPrefs.GetInt("StartAsJunkmode") == 0 && PlayerPrefs.GetInt("StartAsInversemode") == 0;
		
		if(isGhost){
			// GameObject.Find returns null when no active object has the name, so each of these
			// objects must exist and be active before Start, or the .gameObject access throws.
			body = GameObject.Find("ghost_body").gameObject;
			wheelFL = GameObject.Find("ghost_wheel_front_left").gameObject;
			wheelFR  = GameObject.Find("ghost_wheel_front_right").gameObject;
			wheelRL = GameObject.Find("ghost_wheel_back_left").gameObject;
			wheelRR = GameObject.Find("ghost_wheel_back_right").gameObject;
			
			// Each clip is registered under its own name, which is the name Play looks it up by
			// below.
			body.animation.AddClip(BodyClip, BodyClip.name);
			wheelFL.animation.AddClip(WheelsFrontLeftClip, WheelsFrontLeftClip.name);
			wheelFR.animation.AddClip(WheelsFrontRightClip, WheelsFrontRightClip.name);
			wheelRL.animation.AddClip(WheelsBackLeftClip, WheelsBackLeftClip.name);
			wheelRR.animation.AddClip(WheelsBackRightClip, WheelsBackRightClip.name);
			
			body.animation.clip = BodyClip;
			wheelFL.animation.clip = WheelsFrontLeftClip;
			wheelFR.animation.clip = WheelsFrontRightClip;
			wheelRL.animation.clip = WheelsBackLeftClip;
			wheelRR.animation.clip = WheelsBackRightClip;
			
			body.animation.Play(BodyClip.name);
			wheelFL.animation.Play(WheelsFrontLeftClip.name);
			wheelFR.animation.Play(WheelsFrontRightClip.name);
			wheelRL.animation.Play(WheelsBackLeftClip.name);
			wheelRR.animation.Play(WheelsBackRightClip.name);
			
	  		if(PlayerPrefs.GetInt("settings_gameplay_trail") != 1)
				GameObject.Destroy(trail.gameObject);
			
			body.renderer.material = GhostMaterial;
			wheelRR.renderer.material = GhostMaterial;
			wheelRL.renderer.material = GhostMaterial;
			wheelFR.renderer.material = GhostMaterial;
			wheelFL.renderer.material = GhostMaterial;
			// The colour is set to opaque black here (Color.black has alpha 1) before MatLerpIn
			// takes over.
			GhostMaterial.SetColor("_Color", Color.black);
			
			StartCoroutine(MatLerpIn());
		} else {
			GameObject.Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Waits four seconds, then blends _Color from transparent black toward a half-transparent blue
	/// at 0.2 per second, so the fade lasts about five seconds. The last step may push lerp
	/// slightly past 1, which Color.Lerp clamps.
	/// </summary>
	IEnumerator MatLerpIn() {
		Color init = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		Color	fromCol = init, col = init;
		Color targetCol = new Color(0.08627f, 0.23529f, 0.39216f, 0.5f);
		float lerp = 0.0f;
		
		yield return new WaitForSeconds(4.0f);
		
		while (lerp < 1.0f){
			lerp += Time.deltaTime * 0.2f;
			col = Color.Lerp(fromCol, targetCol, lerp);
			GhostMaterial.SetColor("_Color", col);
			
			yield return new WaitForEndOfFrame();
		}
		
	}
}
