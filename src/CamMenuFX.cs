/*
 * Puts the camera at the From pose on start. When the stored "comes_from" value is 1, it eases the
 * camera to the To pose after StartDelay seconds; otherwise it jumps straight to To.
 */
using UnityEngine;
using System.Collections;

public class CamMenuFX : MonoBehaviour {
	
	public Transform From;
	public Transform To;

	public float StartDelay = 1f;
	public float TravelTime = 1f;
	public float PowerUp = 1f;
	public bool InvertPowerDir;
	private Transform Element;
	private int comesFromSelection;
	private float mod;
	
	void Start() {
		if(!PlayerPrefs.HasKey("comes_from")){
			PlayerPrefs.SetInt("comes_from", 0);
		}
		comesFromSelection = PlayerPrefs.GetInt("comes_from");
		
		Element = transform;
		
		Element.localPosition = From.localPosition;
		Element.localRotation = From.localRotation;
		
		if(comesFromSelection==1){StartCoroutine(Delay());}
		else{
			Element.localPosition = To.localPosition;
			Element.localRotation = To.localRotation;
		}
	}
	
	public IEnumerator Delay() {
		if(StartDelay>0){yield return new WaitForSeconds(StartDelay);}
		StartCoroutine(Travel(Element, To.localPosition, To.localRotation, TravelTime));
	}

	public IEnumerator Travel(Transform transform, Vector3 position, Quaternion rotation, float timeToMove)
	{
		Vector3 currentPos = transform.localPosition;
		Quaternion currentRot = transform.localRotation;
		float t = 0f;
		while( t < 1 )
		{
			// t reaches 1 after timeToMove seconds and may overshoot on the last frame, but Lerp
			// clamps, so with a positive PowerUp the final pose is exactly the target. The default
			// curve is t^(PowerUp/2): with t 0.25 and PowerUp 2 it gives 0.25, while the inverted
			// curve gives 0.0625.
			t += Time.deltaTime / timeToMove;
			
			if(InvertPowerDir){
				mod = Mathf.Pow(t, PowerUp);
			}else{
				mod = Mathf.Pow(Mathf.Sqrt(t), PowerUp);
			}
			
			transform.localPosition = Vector3.Lerp(currentPos, position, mod);
			transform.localRotation = Quaternion.Lerp(currentRot, rotation, mod);
			
			yield return new WaitForEndOfFrame();
		}
	}
}
