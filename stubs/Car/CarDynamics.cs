// Stand-in for the car-physics package's CarDynamics: the fields the scripts read and write.
using UnityEngine;

public class CarDynamics : MonoBehaviour
{
	/// <summary>Air density in kg/m³, 1.2 as AerodynamicResistance's comment takes it.</summary>
	public float airDensity = 1.2f;
	public float inertiaFactor = 1f;
}
