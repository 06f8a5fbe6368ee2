/*
 * Sizes and places this GUITexture once in Awake from two stored settings, steering size
 * (settings_steer_size) and steering type (settings_steer_typ), plus LevelProps.IsHD. Those three
 * pick one of four square sizes from powerOfTwoSize and the matching offset set from position,
 * which is measured from the corner or edge named by calcPosFrom. When the steering type is not 0
 * and isOppositeOnAccelerometer is set, fixed sizes and positions replace that result, and
 * HideOnAccelerometer removes the object when the type is 1.
 */
using UnityEngine;

public class HudInterfacePos : MonoBehaviour {
	public enum CalcPosFrom
	{
		TopLeft,
		TopRight,
		TopCenter,
		BottomLeft,
		BottomRight
	}
	[System.Serializable]
	public class PotSizes {
		public int basic;
		public int basicTab;
		public int HD;
		public int HDTab;
	}
	public PotSizes powerOfTwoSize;
	public CalcPosFrom calcPosFrom = CalcPosFrom.TopLeft;
	[System.Serializable]
	public class Positions {

		[System.Serializable]
		public class BasicMode {
			public int width;
			public int heigth;
		}
		public BasicMode basicMode;
		[System.Serializable]
		public class BasicTabMode {
			public int width;
			public int heigth;
		}
		public BasicTabMode basicTabMode;

		[System.Serializable]
		public class HDMode{
			public int width;
			public int heigth;
		}
		public HDMode hdMode;
		[System.Serializable]
		public class HDTabMode{
			public int width;
			public int heigth;
		}
		public HDTabMode hdTabMode;
	}
	public Positions position;
	

	public bool HideOnAccelerometer = false;
	public bool isOppositeOnAccelerometer = false;

	// Use this for initialization
	void Awake () {
	
		// Missing keys are written as 0, so the reads below and other readers of these keys get a
		// stored default.
		if (!PlayerPrefs.HasKey("settings_steer_size"))
		{
			PlayerPrefs.SetInt("settings_steer_size", 0);
		}
		if (!PlayerPrefs.HasKey("settings_steer_typ"))
		{
			PlayerPrefs.SetInt("settings_steer_typ", 0);
		}
		
		int tabSize = PlayerPrefs.GetInt("settings_steer_size");
		int sensor = PlayerPrefs.GetInt("settings_steer_typ");
		
		// Destroy takes effect at the end of the frame, so the rest of Awake still runs once for
		// this object.
		if (sensor == 1 && HideOnAccelerometer) {
			Destroy(this.gameObject);
			}
		

		bool hd = LevelProps.IsHD;
		int calcSize = 0;
		
		// Only tabSize 1 picks a tablet size; with HD on, any tabSize other than 0 or 1 falls
		// through to the basic size, not the HD one.
		if (hd && tabSize == 1)
			{
				calcSize = powerOfTwoSize.HDTab;
			}
		else if (hd && tabSize == 0)
			{
				calcSize = powerOfTwoSize.HD;
			}
		else if (!hd && tabSize == 1)
			{
				calcSize = powerOfTwoSize.basicTab;
			}
		else
			{
				calcSize = powerOfTwoSize.basic;
			}

		
		int width = calcSize;
		int height = calcSize;
		int halfwidth = (calcSize / 2);
		int halfheight = (calcSize / 2);
		int screenWidth = Screen.width;
		int screenHeight = Screen.height;
		int halfScreenWidth = (Screen.width / 2);
		
		// Minus half the size, so every inset below is centred on its offset point; calcSize 128
		// gives -64, placing a 128 square from -64 to 64 around it.
		int calcWidth = halfwidth - width;
		int calcHeight = halfheight - height;
		
		// z = 1 is the sort depth for this GUI element.
		transform.position = new Vector3(0.0f,0.0f,1.0f);

		// Offsets count right from the left edge and up from the bottom edge; each mode here uses
		// the offset set matching the size picked above.
		if (calcPosFrom == CalcPosFrom.BottomLeft)
		{
			if (hd && tabSize == 1)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + position.hdTabMode.width, 
					calcHeight + position.hdTabMode.heigth,
					calcSize, 
					calcSize
					);
			}
			else if (hd && tabSize == 0)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + position.hdMode.width, 
					calcHeight + position.hdMode.heigth,
					calcSize, 
					calcSize
					);
			}
			else if (!hd && tabSize == 1)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + position.basicTabMode.width, 
					calcHeight + position.basicTabMode.heigth, 
					calcSize, 
					calcSize
					);
			}
			else
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + position.basicMode.width, 
					calcHeight + position.basicMode.heigth, 
					calcSize, 
					calcSize
					);
			}
		}
		else if (calcPosFrom == CalcPosFrom.BottomRight)
		{
			// The x offset is taken from the right edge: screenWidth minus width gives the centre
			// point.
			if (hd && tabSize == 1)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + screenWidth - position.hdTabMode.width, 
					calcHeight + position.hdTabMode.heigth,
					calcSize, 
					calcSize
					);
			}
			else if (hd && tabSize == 0)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + screenWidth - position.hdMode.width, 
					calcHeight + position.hdMode.heigth,
					calcSize, 
					calcSize
					);
			}
			else if (!hd && tabSize == 1)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + screenWidth - position.basicTabMode.width, 
					calcHeight + position.basicTabMode.heigth, 
					calcSize, 
					calcSize
					);
			}
			else
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + screenWidth - position.basicMode.width, 
					calcHeight + position.basicMode.heigth, 
					calcSize, 
					calcSize
					);
			}
		}
		else if (calcPosFrom == CalcPosFrom.TopLeft)
		{
			// The y offset is taken down from the top edge: screenHeight minus heigth.
			if (hd && tabSize == 1)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + position.hdTabMode.width, 
					calcHeight + screenHeight - position.hdTabMode.heigth,
					calcSize, 
					calcSize
					);
			}
			else if (hd && tabSize == 0)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + position.hdMode.width, 
					calcHeight + screenHeight - position.hdMode.heigth,
					calcSize, 
					calcSize
					);
			}
			else if (!hd && tabSize == 1)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + position.basicTabMode.width, 
					calcHeight + screenHeight - position.basicTabMode.heigth, 
					calcSize, 
					calcSize
					);
			}
			else
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + position.basicMode.width, 
					calcHeight + screenHeight - position.basicMode.heigth, 
					calcSize, 
					calcSize
					);
			}
		}
		else if (calcPosFrom == CalcPosFrom.TopRight)
		{
			// Both offsets are measured inward from the top right corner.
			if (hd && tabSize == 1)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + screenWidth - position.hdTabMode.width, 
					calcHeight + screenHeight - position.hdTabMode.heigth,
					calcSize, 
					calcSize
					);
			}
			else if (hd && tabSize == 0)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + screenWidth - position.hdMode.width, 
					calcHeight + screenHeight - position.hdMode.heigth,
					calcSize, 
					calcSize
					);
			}
			else if (!hd && tabSize == 1)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + screenWidth - position.basicTabMode.width, 
					calcHeight + screenHeight - position.basicTabMode.heigth, 
					calcSize, 
					calcSize
					);
			}
			else
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + screenWidth - position.basicMode.width, 
					calcHeight + screenHeight - position.basicMode.heigth, 
					calcSize, 
					calcSize
					);
			}
		}
		else if (calcPosFrom == CalcPosFrom.TopCenter)
		{
			// Here width shifts right from the horizontal screen centre, while heigth still counts
			// down from the top.
			if (hd && tabSize == 1)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + halfScreenWidth + position.hdTabMode.width, 
					calcHeight + screenHeight - position.hdTabMode.heigth,
					calcSize, 
					calcSize
					);
			}
			else if (hd && tabSize == 0)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + halfScreenWidth + position.hdMode.width, 
					calcHeight + screenHeight - position.hdMode.heigth,
					calcSize, 
					calcSize
					);
			}
			else if (!hd && tabSize == 1)
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + halfScreenWidth + position.basicTabMode.width, 
					calcHeight + screenHeight - position.basicTabMode.heigth, 
					calcSize, 
					calcSize
					);
			}
			else
			{
				guiTexture.pixelInset = new Rect(
					calcWidth + halfScreenWidth + position.basicMode.width, 
					calcHeight + screenHeight - position.basicMode.heigth, 
					calcSize, 
					calcSize
					);
			}
		}
		
		
		// Overrides whatever inset was set above, ignoring calcPosFrom and powerOfTwoSize; the
		// branches match the size selection, so HD with tabSize 2 uses the 128 basic case.
		if (isOppositeOnAccelerometer && sensor != 0)
		{
			if (hd && tabSize == 1)
			{
				// For 392 the inset starts at (-196 + 234, -196 + 337) = (38, 141), centring the
				// square on (234, 337) from the bottom left.
				calcSize = 392;
				calcWidth = -calcSize / 2;
				calcHeight = -calcSize / 2;
				
				guiTexture.pixelInset = new Rect(
					calcWidth + 234, 
					calcHeight + 337,
					calcSize, 
					calcSize
					);
				
			}
			else if (hd && tabSize == 0)
			{
				calcSize = 342;
				calcWidth = -calcSize / 2;
				calcHeight = -calcSize / 2;
				
				guiTexture.pixelInset = new Rect(
					calcWidth + 234, 
					calcHeight + 337,
					calcSize, 
					calcSize
					);
			}
			else if (!hd && tabSize == 1)
			{
				calcSize = 174;
				calcWidth = -calcSize / 2;
				calcHeight = -calcSize / 2;
				
				guiTexture.pixelInset = new Rect(
					calcWidth + 130, 
					calcHeight + 220,
					calcSize, 
					calcSize
					);
			}
			else
			{
				// The basic case centres a 128 square on (120, 165), giving an inset origin of
				// (56, 101).
				calcSize = 128;
				calcWidth = -calcSize / 2;
				calcHeight = -calcSize / 2;
				
				guiTexture.pixelInset = new Rect(
					calcWidth + 120, 
					calcHeight + 165,
					calcSize, 
					calcSize
					);
			}
		}
	}
}
