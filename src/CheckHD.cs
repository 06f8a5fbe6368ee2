using UnityEngine;

/// <summary>
/// Check whether high definition content should be enabled.
/// </summary>
public class CheckHD : MonoBehaviour
{
	/// <summary>
	/// Removes the whole GameObject, children included, on non-HD screens.
	/// </summary>
	void Start ()
	{
		// IsHD is cached after its first read, so this follows the first result.
		if (!LevelProps.IsHD)
		{
			Destroy(gameObject);
		}
	}
}
