/*
 * Places a GUITexture panel a fixed distance from the top-left of the screen when the object
 * wakes, then lays six GUIText labels over it in two columns and three rows. Every label offset is
 * derived from the panel's final inset, so the inset has to be set before the labels are placed.
 */
using UnityEngine;

public class AdminStatsPos : MonoBehaviour {
	
	public int widthOffset;
	public int hightOffset;
	public int zSortOrder;
	public Times time;
	public int CaptionHeightFix;
	
	[System.Serializable]
	public class Times{
		public GUIText JunkGold;
		public GUIText JunkSilver;
		public GUIText JunkBronze;
		public GUIText OverrunGold;
		public GUIText OverrunSilver;
		public GUIText OverrunBronze;
		public int widths;
		public int line1Heigth;
		public int line2Heigth;
		public int line3Heigth;
	}

	void Awake () {
		
		int TexW = Mathf.RoundToInt(guiTexture.pixelInset.width);
		int TexH = Mathf.RoundToInt(guiTexture.pixelInset.height);
		int TexCenterW = Mathf.RoundToInt(guiTexture.pixelInset.width/2);
		int TexCenterH = Mathf.RoundToInt(guiTexture.pixelInset.height/2);
		int ScrH = Screen.height;
		
		// A zero x/y scale makes the legacy GUI draw the texture by its pixel inset alone, in
		// screen pixels from the bottom-left; z sets draw order, and the labels get zSortOrder+1
		// so they draw in front.
		transform.localScale = new Vector3(0, 0, 1);
		transform.localPosition = new Vector3(0, 0, zSortOrder);
		
		time.JunkGold.transform.localPosition = new Vector3(0, 0, zSortOrder+1);
		time.JunkSilver.transform.localPosition = new Vector3(0, 0, zSortOrder+1);
		time.JunkBronze.transform.localPosition = new Vector3(0, 0, zSortOrder+1);
		
		time.OverrunGold.transform.localPosition = new Vector3(0, 0, zSortOrder+1);
		time.OverrunSilver.transform.localPosition = new Vector3(0, 0, zSortOrder+1);
		time.OverrunBronze.transform.localPosition = new Vector3(0, 0, zSortOrder+1);
		
		// Centres the texture widthOffset in from the left and hightOffset down from the top; a
		// 200x100 texture, widthOffset 150, hightOffset 80 and a 640-high screen give x =
		// 100-200+150 = 50, y = 50-100+640-80 = 510.
		guiTexture.pixelInset = new Rect(	 TexCenterW-TexW + widthOffset,
											 TexCenterH-TexH + ScrH - hightOffset,
											 guiTexture.pixelInset.width,
											 guiTexture.pixelInset.height);
											 
		// The left column sits 10 pixels left of the texture's horizontal centre (140 in the
		// example above) and the Overrun column sits time.widths further right. Each row's y is
		// the inset bottom less CaptionHeightFix plus that row's line height.
		int JunkPosW = Mathf.RoundToInt(guiTexture.pixelInset.x + TexCenterW )- 10;
		int timesY = Mathf.RoundToInt(guiTexture.pixelInset.y);
			
		time.JunkGold.pixelOffset = new Vector2(	JunkPosW, 
											timesY-CaptionHeightFix+time.line1Heigth);
											
		time.OverrunGold.pixelOffset = new Vector2(	JunkPosW+time.widths, 
											timesY-CaptionHeightFix+time.line1Heigth);
		
		time.JunkSilver.pixelOffset = new Vector2(	JunkPosW, 
											timesY-CaptionHeightFix+time.line2Heigth);
											
		time.OverrunSilver.pixelOffset = new Vector2(	JunkPosW+time.widths, 
											timesY-CaptionHeightFix+time.line2Heigth);
		
		time.JunkBronze.pixelOffset = new Vector2(	JunkPosW, 
											timesY-CaptionHeightFix+time.line3Heigth);
											
		time.OverrunBronze.pixelOffset = new Vector2(	JunkPosW+time.widths, 
											timesY-CaptionHeightFix+time.line3Heigth);
	}
}
