/*
 * Each frame, raises the car body's angular drag the more wheels have lost ground contact. It also
 * hides the shadow while a full side or axle is airborne. All four wheel objects must carry a
 * Wheel, cached once in Start.
 */
using UnityEngine;

public class AeroGuardianceSystem : MonoBehaviour {
	
	public	float	angularDragStage1;
	public	float	angularDragStage2;
	public	float	angularDragStage3;
	public	bool	showInGUI;
	public	GameObject wheelFrontLeft;
	public	GameObject wheelFrontRight;
	public	GameObject wheelRearLeft;
	public	GameObject wheelRearRight;
	public	GameObject Shadow;
	
	[HideInInspector]
	public 	Wheel			wFL;
	[HideInInspector]
	public 	Wheel			wFR;
	[HideInInspector]
	public 	Wheel			wRL;
	[HideInInspector]
	public 	Wheel			wRR;
	
	
	void Start () {
		wFL = wheelFrontLeft.GetComponent<Wheel>();
		wFR = wheelFrontRight.GetComponent<Wheel>();
		wRL = wheelRearLeft.GetComponent<Wheel>();
		wRR = wheelRearRight.GetComponent<Wheel>();
	}
	
	void Update () {
		// Checks run from most to fewest airborne wheels, so the first match wins. A diagonal pair
		// off the ground, e.g. front left and rear right, falls through to zero drag with the
		// shadow shown.
		if(!wFL.onGroundDown && !wFR.onGroundDown && !wRL.onGroundDown && !wRR.onGroundDown ) {
			rigidbody.angularDrag = angularDragStage3;
			Shadow.active = false;
		} else if((!wFL.onGroundDown && !wFR.onGroundDown) || (!wRL.onGroundDown && !wRR.onGroundDown)   ) {
			rigidbody.angularDrag = angularDragStage2;
			Shadow.active = false;
		} else if((!wFL.onGroundDown && !wRL.onGroundDown) || (!wFR.onGroundDown && !wRR.onGroundDown)  ) {
			rigidbody.angularDrag = angularDragStage1;
			Shadow.active = false;
		} else {
			rigidbody.angularDrag = 0.0f;
			Shadow.active = true;
		}
	}
}
