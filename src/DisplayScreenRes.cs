/*
 * Shows the screen size in pixels on this object's GUIText once, at start.
 */
using UnityEngine;

public class DisplayScreenRes : MonoBehaviour
{
	void Start ()
	{
		guiText.text = "Size: " + Screen.width + " x " + Screen.height;
	}
}
