// Stand-in for the car-physics package's Drivetrain: the fields the scripts read and write; no
// driving is simulated (the host sets velo and rpm).
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
	public bool automatic = true;
	public float throttle;
	/// <summary>The car's speed in m/s.</summary>
	public float velo;
	public float rpm;
	public float minRPM = 800;
	public float maxRPM = 6000;
	/// <summary>The car's AxisCarController.</summary>
	public AxisCarController carController;

	void Awake()
	{
		carController = GetComponent<AxisCarController>();
	}
}
