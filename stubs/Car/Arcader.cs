// Stand-in for the car-physics package's Arcader: the helper strengths the scripts set.
using UnityEngine;

public class Arcader : MonoBehaviour
{
	public float torqueHelperStrength = 1f;
	public float gripHelperStrength = 1f;
}
