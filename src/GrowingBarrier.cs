/*
 * Moves Element up and down in an endless loop. After an optional start offset it glides its local
 * position to (0, 1.18, 0), waits, glides back to the origin, waits, and repeats. Each phase
 * starts the next coroutine as it ends, so only one phase runs at a time.
 */
using UnityEngine;
using System.Collections;

 
public class GrowingBarrier : MonoBehaviour {

 
  public  Transform Element;	
  public  float StartOffsetTime;
  public  float WaitAtStartTime;
  public  float TravelStartToEndTime;
  public  float WaitAtEndTime;
  public  float TravelEndToStartTime;
 
  private Vector3 EndVector = new Vector3(0, 1.18f, 0);
  private Vector3 StartVector = new Vector3(0, 0, 0);
 
  
 
  void Start () {
	StartCoroutine(Delay());
  }

  public IEnumerator Delay() {
        if(StartOffsetTime > 0){
			yield return new WaitForSeconds(StartOffsetTime);
		}
		StartCoroutine(TravelToEnd(Element, EndVector, TravelStartToEndTime));
  }
 
  public IEnumerator TravelToEnd(Transform transform, Vector3 position, float timeToMove) {
	    Vector3 currentPos = transform.localPosition;
        float t = 0.0f;
        // t grows by deltaTime/timeToMove per frame, so a timeToMove of 2 takes about two seconds.
        // The lerp starts from the position captured when the phase began, and Vector3.Lerp clamps
        // any overshoot past 1 to the target.
        while (t < 1.0f) {
            t += Time.deltaTime / timeToMove;
            transform.localPosition = Vector3.Lerp(currentPos, position, t);
			yield return new WaitForEndOfFrame();
        }
	StartCoroutine(WaitAtEndPosition());		
  }	
 
   public IEnumerator WaitAtEndPosition() {
		yield return new WaitForSeconds(WaitAtEndTime);
		StartCoroutine(TravelToStart(Element, StartVector, TravelEndToStartTime));
	}
 
  public IEnumerator TravelToStart(Transform transform, Vector3 position, float timeToMove) {
	    Vector3 currentPos = transform.localPosition;
        float t = 0.0f;
        while (t < 1.0f) {
            t += Time.deltaTime / timeToMove;
            transform.localPosition = Vector3.Lerp(currentPos, position, t);
			yield return new WaitForEndOfFrame();
        }
	StartCoroutine(WaitAtStartPosition());		
  }	
 
     public IEnumerator WaitAtStartPosition() {
		yield return new WaitForSeconds(WaitAtStartTime);
		StartCoroutine(TravelToEnd(Element, EndVector, TravelStartToEndTime));
	}
}
