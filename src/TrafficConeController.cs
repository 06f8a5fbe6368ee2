/*
 * On a collision with an object on the chassie layer, moves the cone to layer 11, kicks it upward
 * and counts a hit on the LevelController. It then starts one of four wind-downs chosen by
 * terminationMode and measuredBy. Time variants wait TimeInSec seconds in a coroutine;
 * RigidbodySleep variants are polled in Update until the cone stops. Sleeping removes the collider
 * and makes the body kinematic; terminating destroys the cone.
 */
using UnityEngine;
using System.Collections;

public class TrafficConeController : MonoBehaviour {

	public	enum	TerminationMode { Sleep, Terminate} 
	public	enum	MeasuredBy { Time, RigidbodySleep} 
	public	TerminationMode terminationMode = new TerminationMode();
	public	MeasuredBy measuredBy = new MeasuredBy();
	public	int	TimeInSec;
	
	private	LevelController	levelController;
	private	bool WaitForSleepByRigidbody;
	private	bool WaitForTerminateByRigidbody;
	private	bool hitDetected;
	
	// Use this for initialization
	void Start () {
		// Without a Player the cone removes itself, since levelController would stay unset for
		// counting hits.
		if(!GameObject.Find("Player")) {
			GameObject.Destroy(gameObject);
			return;
		}
			
		levelController = GameObject.Find("Player").GetComponent<LevelController>();
	}
	
	IEnumerator WaitForSleepByTime(){
		yield return new WaitForSeconds(TimeInSec);
		// Disable Collider
		Destroy(collider);
		// Disable Physic
		rigidbody.isKinematic = true;
	}
	
	IEnumerator WaitForTermination(){
		yield return new WaitForSeconds(TimeInSec);
		Destroy(gameObject);
	}
	
	void Update () {
		// WaitFor rigidbody.isSleeping procedure
		if(hitDetected){
			if(WaitForSleepByRigidbody){
				// The speed must drop to essentially exact zero, so a cone still creeping keeps
				// being checked every frame.
				if(rigidbody.velocity.magnitude <= float.Epsilon ){
					// Disable Collider
					Destroy(collider);
					// Disable Physic
					rigidbody.isKinematic = true;
					WaitForSleepByRigidbody = false;
				}
			}
			// WaitFor rigidbody.isSleeping to terminate the cone
			if(WaitForTerminateByRigidbody) {
				if(rigidbody.velocity.magnitude <= float.Epsilon ){
					Destroy(gameObject);
					WaitForTerminateByRigidbody = false;
				}
			}

			// Once hit, a cone falling below y = -200 is destroyed whatever mode is set.
			if(rigidbody.transform.position.y <= -200.0f) {
				Destroy(gameObject);
			}
		}
	}
	
	void OnCollisionEnter(Collision collInfo) {
		if (collInfo.collider.gameObject.layer == LayerMask.NameToLayer("chassie")){
			gameObject.layer = 11;
			
			// Push the cone, so we can watch it
			rigidbody.AddForce (Vector3.up * 5, ForceMode.Impulse);
			
			hitDetected = true;
			levelController.ConesHitted += 1;
			
			// We start the WaitForSleepByTime procedure
			if(terminationMode == TerminationMode.Sleep && measuredBy == MeasuredBy.Time) {
				StartCoroutine(WaitForSleepByTime());
			}
			
			// We start WaitForTermination procedure
			if(terminationMode == TerminationMode.Terminate && measuredBy == MeasuredBy.Time) {
				StartCoroutine(WaitForTermination());
			}
			
			// We start the WaitForSleepByRigidbody procedure
			if(terminationMode == TerminationMode.Sleep && measuredBy == MeasuredBy.RigidbodySleep) {
				WaitForSleepByRigidbody = true;
			}
			
			// We start the WaitForTerminateByRigidbody procedure
			if(terminationMode == TerminationMode.Terminate && measuredBy == MeasuredBy.RigidbodySleep) {
				WaitForTerminateByRigidbody = true;
			}
		}
	}
}
