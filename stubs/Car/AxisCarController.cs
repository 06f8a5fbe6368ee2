// Stand-in for the car-physics package's AxisCarController: the driver's inputs and handling
// fields the scripts read and write; the host sets brake and reverse.
using UnityEngine;

public class AxisCarController : MonoBehaviour
{
	public float steerTime = 0.2f;
	public float steerReleaseTime = 0.1f;
	public float steerCorrectionFactor = 4f;
	public bool TCS = true;
	public float brake;
	public bool reverse;
}
