/*
 * Runs two independent wiper loops, one for ElementA and one for ElementB, each with its own
 * timings. Both elements travel to the shared local origin, wait, then return to their own start
 * point, A at x = -4 and B at x = 4. They therefore meet in the middle and part again. Each loop
 * is a chain of coroutines where every phase starts the next, so A and B never wait for each
 * other.
 */
using UnityEngine;
using System.Collections;

 
public class WiperDualController : MonoBehaviour {

 
  public  Transform ElementA;	
  public  Transform ElementB;	
  public  float StartOffsetTimeA;
  public  float WaitAtStartTimeA;
  public  float TravelStartToEndTimeA;
  public  float TravelEndToStartTimeA;
  public  float WaitAtEndTimeA;
  
  public  float StartOffsetTimeB;
  public  float WaitAtStartTimeB;
  public  float TravelStartToEndTimeB;
  public  float TravelEndToStartTimeB;
  public  float WaitAtEndTimeB;
 
  /// <summary>
  /// Both loops use EndVector, so changing it moves the meeting point of both elements.
  /// </summary>
  private Vector3 EndVector = new Vector3(0, 0, 0);
  private Vector3 StartVectorA = new Vector3(-4, 0, 0);
  private Vector3 StartVectorB = new Vector3(4, 0, 0);
 
  
 
  void Start () {
	// Both chains start in the same frame; only differing StartOffsetTime values stagger them.
	StartCoroutine(DelayA());
	StartCoroutine(DelayB());
  }
  public IEnumerator DelayA() {
        if(StartOffsetTimeA > 0){
			yield return new WaitForSeconds(StartOffsetTimeA);
		}
		StartCoroutine(TravelToEndA(ElementA, EndVector, TravelStartToEndTimeA));
  }	

  public IEnumerator DelayB() {
        if(StartOffsetTimeB > 0){
			yield return new WaitForSeconds(StartOffsetTimeB);
		}
		StartCoroutine(TravelToEndB(ElementB, EndVector, TravelStartToEndTimeB));
  }	
 
  public IEnumerator TravelToEndA(Transform transform, Vector3 position, float timeToMove) {
	    Vector3 currentPos = transform.localPosition;
        float t = 0.0f;
        // t rises by deltaTime/timeToMove each frame. With TravelStartToEndTimeA 1.5 and
        // 0.02-second frames, t reaches 1 after 75 frames, and Vector3.Lerp clamps any overshoot
        // to the meeting point.
        while (t < 1.0f) {
            t += Time.deltaTime / timeToMove;
            transform.localPosition = Vector3.Lerp(currentPos, position, t);
			yield return new WaitForEndOfFrame();
        }
	StartCoroutine(WaitAtEndPositionA());		
  }	
 
  public IEnumerator TravelToEndB(Transform transform, Vector3 position, float timeToMove) {
	    Vector3 currentPos = transform.localPosition;
        float t = 0.0f;
        while (t < 1.0f) {
            t += Time.deltaTime / timeToMove;
            transform.localPosition = Vector3.Lerp(currentPos, position, t);
			yield return new WaitForEndOfFrame();
        }
	StartCoroutine(WaitAtEndPositionB());		
  }	
 
   public IEnumerator WaitAtEndPositionA() {
		yield return new WaitForSeconds(WaitAtEndTimeA);
		StartCoroutine(TravelToStartA(ElementA, StartVectorA, TravelEndToStartTimeA));
	}
 
   public IEnumerator WaitAtEndPositionB() {
		yield return new WaitForSeconds(WaitAtEndTimeB);
		StartCoroutine(TravelToStartB(ElementB, StartVectorB, TravelEndToStartTimeB));
	}
 
  /// <summary>
  /// The return lerps from wherever ElementA stands to StartVectorA. The B methods mirror the A
  /// methods using B's own fields and start point.
  /// </summary>
  public IEnumerator TravelToStartA(Transform transform, Vector3 position, float timeToMove) {
	    Vector3 currentPos = transform.localPosition;
        float t = 0.0f;
        while (t < 1.0f) {
            t += Time.deltaTime / timeToMove;
            transform.localPosition = Vector3.Lerp(currentPos, position, t);
			yield return new WaitForEndOfFrame();
        }
	StartCoroutine(WaitAtStartPositionA());		
  }	
 
  public IEnumerator TravelToStartB(Transform transform, Vector3 position, float timeToMove) {
	    Vector3 currentPos = transform.localPosition;
        float t = 0.0f;
        while (t < 1.0f) {
            t += Time.deltaTime / timeToMove;
            transform.localPosition = Vector3.Lerp(currentPos, position, t);
			yield return new WaitForEndOfFrame();
        }
	StartCoroutine(WaitAtStartPositionB());		
  }	
 
     public IEnumerator WaitAtStartPositionA() {
		yield return new WaitForSeconds(WaitAtStartTimeA);
		StartCoroutine(TravelToEndA(ElementA, EndVector, TravelStartToEndTimeA));
	}
 
     public IEnumerator WaitAtStartPositionB() {
		yield return new WaitForSeconds(WaitAtStartTimeB);
		StartCoroutine(TravelToEndB(ElementB, EndVector, TravelStartToEndTimeB));
	}
}
