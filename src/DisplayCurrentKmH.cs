/*
 * Shows the car's speed as a rounded number in this object's GUIText and shifts its colour from
 * grey to red as the engine's rpm nears maxRPM.
 */
using UnityEngine;

public class DisplayCurrentKmH : MonoBehaviour {

	public enum Unit
	{
		Kmh,
		Mph
	};

	public GameObject CarObject;
	public Unit MphOrKmh = Unit.Kmh;

	
	float factor;
	float digitalSpeedVelo, absVelo;
	Drivetrain drivetrain;
	
	void Start()
	{
		drivetrain = CarObject.GetComponent<Drivetrain>();
		if(MphOrKmh == Unit.Kmh)
		{
			// These are the factors that turn meters per second into km/h (3.6) and mph (2.237).
			factor = 3.6f;
		} else {
			factor = 2.237f;
		}
	}
	

	
	void OnGUI () {
		absVelo = Mathf.Abs(drivetrain.velo);
		digitalSpeedVelo = absVelo * factor;
		guiText.text = "" + Mathf.Round(digitalSpeedVelo);
		
		Color GreyA = new Color (1, 1, 1, 0.8f);
		Color RedA = new Color (1, 0, 0.245f, 0.8f);
		float rpm_pos = drivetrain.maxRPM - drivetrain.minRPM;
		// Reduces to (rpm - (maxRPM - minRPM)) / minRPM; with max 7000 and min 1000, 6500 rpm
		// gives 0.5, and Color.Lerp clamps below 6000 to grey.
		float colorV = (drivetrain.rpm - rpm_pos) / (drivetrain.maxRPM - rpm_pos);
		guiText.material.color = Color.Lerp(GreyA,RedA,colorV);
	}
}
