// Stand-in for the car-physics package's Wheel: onGroundDown is true while the wheel stands on the
// track (the host sets it).
using UnityEngine;

public class Wheel : MonoBehaviour
{
	public bool onGroundDown = true;
}
