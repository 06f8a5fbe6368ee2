/*
 * Forces its collider into trigger mode and sets isFinised once any collider enters it.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class TriggerZone_Finish : MonoBehaviour {
	
	[HideInInspector]
	public bool isFinised;
	
	void Start () {
		gameObject.collider.isTrigger = true;
		isFinised = false;
	}
	
	void OnTriggerEnter(Collider other){
		isFinised = true;
	}
}
