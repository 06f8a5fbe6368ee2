/*
 * Adds one to the Player's LevelController.checkpointCount each time a collider leaves this zone,
 * making the zone's collider a trigger in Start; with no object named Player, Start loads
 * SelectMenu instead.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class CheckpointZone : MonoBehaviour {

	[HideInInspector]public bool passed = false;
	
	LevelController levelController;
	
	void Start () {
		if (!GameObject.Find("Player")) {
			Application.LoadLevel("SelectMenu");
			}
		else
		{
		    levelController = GameObject.Find("Player").GetComponent<LevelController>();
		    gameObject.collider.isTrigger=true;
		}
	}
	
	/// <summary>
	/// Runs on every exit, so each pass adds one more to the count, while passed stays true once
	/// set.
	/// </summary>
	void OnTriggerExit (Collider collInfo) {
		levelController.checkpointCount++;
		passed = true;
	}
	
}
