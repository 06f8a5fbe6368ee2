/*
 * Registers one overrun group with the LevelController. On circuit tracks the group stays disabled
 * until the lap counter equals ActiveAtLap. On other track types, or with ActiveAtLap 0, it stays
 * active from the start.
 */
using UnityEngine;

public class OverrunManager : MonoBehaviour {

	public	GameObject OverrunGroup;
	public	int	ActiveAtLap;
	
	private	LevelController levelController;
	private bool isActive = true;
	private bool isCycle;
	
	// Use this for initialization
	void Start () {
		if(!GameObject.Find("Player")) {
			GameObject.Destroy(gameObject);
			Debug.LogError("Killed by: Didnt found the Player.");
			return;
		}
		
		levelController = GameObject.Find("Player").GetComponent<LevelController>();
		levelController.OverrunTotal += 1;
		LateStart();
	}	
	
	void LateStart () {
		// TrackID is treated as one-based here: track 1 reads Stats[0].
		isCycle = LevelProps.Stats[levelController.TrackID-1].trackTyp == LevelInfo.TrackTyp.Cycle ? true:false;
		if(isCycle){
			isActive = ActiveAtLap == 0 ? true:false;
			if(!isActive){	
				OverrunGroup.SetActiveRecursively(false);
				Debug.LogWarning("Disabled by: circuit lap disabling");
			}
		}
	}
	
	void Update () {
		if(isCycle && !isActive){
			if(levelController.lap == ActiveAtLap){
				isActive = true;
				OverrunGroup.SetActiveRecursively(true);
			}
		}
		
	}
}
