/*
 * Applies quadratic air drag each physics step, 0.5·Cx·Area·airDensity·v², opposite to the
 * velocity. airDensity comes from a CarDynamics on the same object.
 */
using UnityEngine;

public class AerodynamicResistance : MonoBehaviour {
	
	public float dragForce;
	public float Cx = 0.3f;
	public float Area = 1.858f;

	private Rigidbody body;
	private CarDynamics cardynamics;
	
	// Use this for initialization
	void Start () {
		body = rigidbody;
		cardynamics = GetComponent<CarDynamics>();
	}
	

	void FixedUpdate () {	
		// Below a speed of about 0.032 the force is zeroed.
		if(body.velocity.sqrMagnitude <= 0.001f) {
			dragForce = 0.0f;
		}
		else {
			dragForce = 0.5f * Cx * Area * cardynamics.airDensity * body.velocity.sqrMagnitude;
		}
		
		body.AddForce(-dragForce * body.velocity.normalized);
	}
}
