/*
 * Places this GUIText once in Start from pixel offsets chosen by LevelProps.IsHD and anchored by
 * calcPosFrom to the top left, the top centre or the screen centre, and swaps in HDFont in HD
 * mode.
 */
using UnityEngine;

public class HudTextPos : MonoBehaviour {

	public enum CalcPosFrom
	{
		TopLeft,
		TopCenter,
		Center
	}
	[System.Serializable]
	public class Positions {

		[System.Serializable]
		public class BasicMode {
			public int width;
			public int heigth;
		}
		public BasicMode basicMode;

		[System.Serializable]
		public class HDMode{
			public int width;
			public int heigth;
		}
		public HDMode hdMode;
	}
	public CalcPosFrom calcPosFrom = CalcPosFrom.TopLeft;
	public Positions position;
	public Font HDFont;



	private bool HD;

	// Use this for initialization
	void Start () {

		HD = LevelProps.IsHD;

		// Screen.width / 2 and Screen.height / 2 are integer divisions before rounding, so a 1025
		// wide screen gives 512.
		int screenHeight = Mathf.RoundToInt(Screen.height);
		int screenHalfWidth = Mathf.RoundToInt(Screen.width / 2);
		int screenHalfHeight = Mathf.RoundToInt(Screen.height / 2);
		
		// z = 6 orders this text among other GUI elements, in front of those with lower z.
		transform.position = new Vector3(0.0f,0.0f,6.0f);

		// pixelOffset counts from the bottom left, so screenHeight minus heigth puts the text
		// heigth pixels below the top edge.
		if (calcPosFrom == CalcPosFrom.TopLeft)
		{
			if(HD) {
				// HDFont is only used when set; without it the existing font stays in HD mode too.
				if(HDFont != null)
					guiText.font = HDFont;

				guiText.pixelOffset = new Vector2(
					position.hdMode.width, 
					screenHeight - position.hdMode.heigth
					);
			} else {
				guiText.pixelOffset = new Vector2(
					position.basicMode.width, 
					screenHeight - position.basicMode.heigth 
					);
			}
		} 
		else if (calcPosFrom == CalcPosFrom.TopCenter)
		{
			if(HD) {
				if(HDFont != null)
					guiText.font = HDFont;

				guiText.pixelOffset = new Vector2(
					screenHalfWidth + position.hdMode.width, 
					screenHeight - position.hdMode.heigth 
					);
			} else {
				guiText.pixelOffset = new Vector2(
					screenHalfWidth + position.basicMode.width, 
					screenHeight - position.basicMode.heigth 
					);
			}
		} 
		else if (calcPosFrom == CalcPosFrom.Center)
		{
			if(HD) {
				if(HDFont != null)
					guiText.font = HDFont;
				
				guiText.pixelOffset = new Vector2(
					screenHalfWidth + position.hdMode.width, 
					screenHalfHeight + position.hdMode.heigth 
					);
			} else {
				guiText.pixelOffset = new Vector2(
					screenHalfWidth + position.basicMode.width, 
					screenHalfHeight + position.basicMode.heigth 
					);
			}
		} 
	}
	

}
