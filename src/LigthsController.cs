/*
 * Mirrors AxisCarController input on light flares each frame, so that controller must sit on the
 * same object. Both brake flares show while brake is at least 0.05. The reverse flare shows while
 * reverse is set. All flares start hidden.
 */
using UnityEngine;

public class LigthsController : MonoBehaviour {

	public	GameObject		BrakeFlareA;
	public	GameObject		BrakeFlareB;
	public	GameObject		ReverseFlareA;
	[HideInInspector]
	public	AxisCarController		carController;
	
	
	// Use this for initialization
	void Start () {
		carController = GetComponent<AxisCarController>();
		
		BrakeFlareA.active = false;
		BrakeFlareB.active = false;
		ReverseFlareA.active = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(carController.brake >= 0.05f) {
			BrakeFlareA.active = true;		
			BrakeFlareB.active = true;
		} else {
			BrakeFlareA.active = false;	
			BrakeFlareB.active = false;
		}
		
		if(carController.reverse){
			ReverseFlareA.active = true;
		} else {
			ReverseFlareA.active = false;		
		}
		
	}
}
