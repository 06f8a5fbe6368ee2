/*
 * When the Player enters this trigger, adds one overrun to the LevelController and moves this
 * object to layer 11. After 0.65 seconds, every group member except the first switches to layer
 * 15, is kicked upward and falls under gravity. TimeInSec seconds later the whole GroupManager
 * object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class OverrunController : MonoBehaviour {

	public GameObject GroupManager;
	public GameObject[] OverrunObjectGroup;
	public int	TimeInSec;
	
	private LevelController levelController;
	
	// Use this for initialization
	void Start () {
		if(!GameObject.Find("Player")) {
			GameObject.Destroy(gameObject);
			Debug.LogError("Killed by: Didnt found the Player.");
			return;
		}
		
		levelController = GameObject.Find("Player").GetComponent<LevelController>();
	}
	
	IEnumerator WaitForTermination(){	
		yield return new WaitForSeconds(0.65f);

		for (int i = 0; i < OverrunObjectGroup.Length; i++)  {
			if(i != 0){
				OverrunObjectGroup[i].gameObject.layer = 15;
				OverrunObjectGroup[i].rigidbody.AddForce (Vector3.up * 5, ForceMode.Impulse);
				OverrunObjectGroup[i].rigidbody.useGravity = true;
			}
		}

		yield return new WaitForSeconds(TimeInSec);
		Destroy(GroupManager.gameObject);
	}	
	
	void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player")) {
			gameObject.layer = 11;
			levelController.Overrun += 1;
			StartCoroutine(WaitForTermination());
		}
	}
}
