/*
 * Places this GUITexture once in Start, centred on the screen's middle and shifted by per-mode
 * pixel offsets, after swapping in the HD texture when LevelProps.IsHD is set. An optional caption
 * GUIText is moved onto the texture's centre and drawn one z step in front of it.
 */
using UnityEngine;

public class HudGuiPos : MonoBehaviour {

[System.Serializable]
	public class Positions {

		[System.Serializable]
		public class BasicMode {
			public int widthAdd;
			public int heigthSub;
		}
		public BasicMode basicMode;

		[System.Serializable]
		public class HDMode{
			public int widthAdd;
			public int heigthSub;
		}
		public HDMode hdMode;
	}
	public Positions position;

	public Texture2D HDTexture;

	public bool HasCaption;
	public GUIText Caption;
	public Font HDCaptionFont;

	public int CaptionHeightFix = 0;
	public int zSortOrder = 0;


	private bool HD;

	// Use this for initialization
	void Start () {
		
		HD = LevelProps.IsHD;
		
		if (HD) {
			guiTexture.texture = HDTexture;
		}

		int halfScreenWidth = (Screen.width / 2);
		int halfScreenHeigth = (Screen.height / 2);
		// Minus half the texture size, so the inset is centred on the chosen point; a 128 wide
		// texture gives 64 - 128 = -64, and an odd 129 gives -65.
		int calcWidth = (guiTexture.texture.width / 2) - guiTexture.texture.width;
		int calcHeigth = (guiTexture.texture.height / 2) - guiTexture.texture.height;

		// The z value orders GUI elements; the caption below uses zSortOrder + 1 to be drawn over
		// this texture.
		transform.localPosition = new Vector3(0.0f, 0.0f, zSortOrder);
		
		if(HD) {
			// widthAdd shifts right of the screen centre and heigthSub shifts down from it.
			guiTexture.pixelInset = new Rect(
				calcWidth + halfScreenWidth + position.hdMode.widthAdd, 
				calcHeigth + halfScreenHeigth - position.hdMode.heigthSub,
				guiTexture.texture.width, 
				guiTexture.texture.height 
				);
		} else {
			
			guiTexture.pixelInset = new Rect(
				calcWidth + halfScreenWidth + position.basicMode.widthAdd, 
				calcHeigth + halfScreenHeigth - position.basicMode.heigthSub, 
				guiTexture.texture.width, 
				guiTexture.texture.height 
				);
		}

		if (HasCaption && Caption != null)
		{
			if(HD && HDCaptionFont != null)
				Caption.font = HDCaptionFont;
			
			Caption.transform.localPosition = new Vector3(0.0f, 0.0f, zSortOrder + 1);
			// Subtracting calcWidth and calcHeigth undoes the centring, so the caption lands on
			// the texture's centre point, lowered by CaptionHeightFix pixels.
			Caption.guiText.pixelOffset = new Vector2(
				guiTexture.pixelInset.x - calcWidth, 
				guiTexture.pixelInset.y - calcHeigth - CaptionHeightFix
			);
			
		}
	}
}
