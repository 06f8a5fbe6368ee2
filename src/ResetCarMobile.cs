/*
 * Reads touches each frame. A touch beginning on the reset button puts the car upright at (0, 1,
 * 0) and sleeps its rigidbody. A touch beginning on the quit button loads the MainMenu scene.
 */
using UnityEngine;

public class ResetCarMobile : MonoBehaviour {

	[System.Serializable]
	public class TouchButton {
		public GUITexture texture;
	}

	public TouchButton resetButton;
	public TouchButton quitToMainMenu;
	
	public GameObject carTransform;
	
	void Update () {
		
		// Loop over all of our touches
		int touchCount = Input.touchCount;
		for (int i = 0; i < touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began &&
				resetButton != null &&
				resetButton.texture != null &&
				resetButton.texture.HitTest(touch.position)
				) {
				
				// Rotation becomes identity, so the car's previous heading is discarded as well.
				carTransform.transform.rotation = Quaternion.identity;
				carTransform.transform.position = new Vector3(0f, 1f, 0f);
				
				carTransform.rigidbody.Sleep();
			}
			if (touch.phase == TouchPhase.Began &&
				quitToMainMenu != null &&
				quitToMainMenu.texture != null &&
				quitToMainMenu.texture.HitTest(touch.position)
				) {
			
				Application.LoadLevel("MainMenu");
			}
		}
	}
}
