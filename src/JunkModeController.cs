/*
 * Applies the junk mode rules to the player's car: Awake sets how strong the junk hinge joint is
 * for the track type, and Update flags a failure on the LevelController once the start delay has
 * passed.
 */
using UnityEngine;

public class JunkModeController : MonoBehaviour {
	public GameObject PlayerCar;
	public GameObject JunkLink;
	LevelController levelController;
	AeroGuardianceSystem ags;
	void Awake () {
		levelController = GetComponent<LevelController>();
		// Destroy is deferred to the end of the frame, so the setup below still runs when junk
		// mode is off.
		if(!(PlayerPrefs.GetInt("StartAsJunkmode") == 1)){
			Destroy(this);	
		}
		ags = PlayerCar.GetComponent<AeroGuardianceSystem>();
		float breakJunk = 2500;
		// TrackID is 1-based, hence the - 1 index; jump tracks get 7500, cycle tracks 5500, all
		// others 2500, used for both force and torque.
		if(LevelProps.Stats[(levelController.TrackID-1)].trackTyp == LevelInfo.TrackTyp.Jump)
		{
			breakJunk = 7500;
		}
		else if(LevelProps.Stats[(levelController.TrackID-1)].trackTyp == LevelInfo.TrackTyp.Cycle)
		{
			breakJunk = 5500;
		}
		else
		{
			breakJunk = 2500;
		}
		JunkLink.hingeJoint.breakForce = breakJunk;
		JunkLink.hingeJoint.breakTorque = breakJunk;
	}
	
	void Update () {
		
		// True only when none of the four wheels reports ground contact.
		bool isOverturn 	= !ags.wFL.onGroundDown && !ags.wFR.onGroundDown && !ags.wRL.onGroundDown && !ags.wRR.onGroundDown;
		bool startDelay    	= Time.time - levelController.timeActivated > levelController.StartDelay;
		if (startDelay) {
			if (isOverturn){
				// Being upside down fails the level only once the car has nearly stopped, below 1
				// unit per second.
				if(PlayerCar.rigidbody.velocity.magnitude < 1.0f)
					levelController.FailedByOverturn = true;
			}
			// Unity removes a hinge joint whose break limit is exceeded, so a missing joint means
			// the junk came loose.
			if(JunkLink.hingeJoint == null){
				levelController.FailedByLoseJunk = true;
			}
		}
		
	}
}
