/*
 * Slides Element back and forth along local x forever. After an optional start offset it glides to
 * x = 4, waits WaitAtEndTime, glides to x = -4, waits WaitAtStartTime and repeats. Each phase
 * starts the next coroutine when it ends.
 */
using UnityEngine;
using System.Collections;

 
public class WiperController : MonoBehaviour {

 
  public  Transform Element;	
  public  float StartOffsetTime;
  public  float WaitAtStartTime;
  public  float TravelStartToEndTime;
  public  float WaitAtEndTime;
  public  float TravelEndToStartTime;
 
  private Vector3 EndVector = new Vector3(4, 0, 0);
  private Vector3 StartVector = new Vector3(-4, 0, 0);
 
  
 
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
        // Each phase lerps from wherever Element is when it begins. A first move from x = 0 with
        // TravelStartToEndTime 2 covers 4 units in about two seconds, and Vector3.Lerp clamps the
        // overshoot.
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
