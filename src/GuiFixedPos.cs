/*
 * Positions a GUITexture at an anchor picked in the inspector, once when the object wakes, and can
 * centre a GUIText caption on it. The texture is sized first, then placed with its centre at the
 * anchor plus the offsets; the caption is placed from that final inset.
 */
using UnityEngine;

public class GuiFixedPos : MonoBehaviour {

	public rootAt isRootAt;
	public enum rootAt {
		topLeft,
		topRight,
		bottomLeft,
		bottomRight,
		center,
		topCenter,
		bottomCenter,
		leftCenter,
		rightCenter,
		isExitButton
	}
	public bool OverrideSize;
	public int widthOffset;
	public int hightOffset;
	public int zSortOrder;
	public bool HasCaption;
	public GUIText Caption;
	public int CaptionHeightFix;
	
	void Awake () {
		// Without OverrideSize, the inset is reset to the texture's native pixel size, which
		// discards any size set in the editor.
		if(!OverrideSize){
			guiTexture.pixelInset = new Rect(0f, 0f, guiTexture.texture.width, guiTexture.texture.height);
		}
		int TexW = Mathf.RoundToInt(guiTexture.pixelInset.width);
		int TexH = Mathf.RoundToInt(guiTexture.pixelInset.height);
		int TexCenterW = Mathf.RoundToInt(guiTexture.pixelInset.width/2);
		int TexCenterH = Mathf.RoundToInt(guiTexture.pixelInset.height/2);
		int ScrW = Mathf.RoundToInt(Screen.width);
		int ScrHalfW = Mathf.RoundToInt(Screen.width/2);
		int ScrH = Mathf.RoundToInt(Screen.height);
		int ScrHalfH = Mathf.RoundToInt(Screen.height/2);
		
		// A zero x/y scale makes the texture draw by its pixel inset alone, in screen pixels from
		// the bottom-left; z sets draw order, and the caption gets zSortOrder+1 so it draws in
		// front.
		transform.localScale = new Vector3(0, 0, 1);
		transform.localPosition = new Vector3(0, 0, zSortOrder);
		
		if(isRootAt == rootAt.topLeft){
		guiTexture.pixelInset = new Rect(	 TexCenterW-TexW + widthOffset,
											 TexCenterH-TexH + ScrH - hightOffset,
											 guiTexture.pixelInset.width,
											 guiTexture.pixelInset.height);
		}
		// The topRight and bottomRight anchors subtract widthOffset, so positive values move the
		// texture inward. A 128x64 texture on a 960x640 screen with offsets 100 and 50 gets x =
		// 64-128+960-100 = 796 and y = 32-64+640-50 = 558, which centres it at (860, 590).
		if(isRootAt == rootAt.topRight){
		guiTexture.pixelInset = new Rect(	 TexCenterW-TexW + ScrW - widthOffset,
											 TexCenterH-TexH + ScrH - hightOffset,
											 guiTexture.pixelInset.width,
											 guiTexture.pixelInset.height);
		}
		if(isRootAt == rootAt.bottomLeft){
		guiTexture.pixelInset = new Rect(	 TexCenterW-TexW + widthOffset,
											 TexCenterH-TexH + hightOffset,
											 guiTexture.pixelInset.width,
											 guiTexture.pixelInset.height);
		}
		if(isRootAt == rootAt.bottomRight){
		guiTexture.pixelInset = new Rect(	 TexCenterW-TexW + ScrW - widthOffset,
											 TexCenterH-TexH + hightOffset,
											 guiTexture.pixelInset.width,
											 guiTexture.pixelInset.height);
		}
		if(isRootAt == rootAt.center){
		guiTexture.pixelInset = new Rect(	 TexCenterW-TexW + ScrHalfW + widthOffset,
											 TexCenterH-TexH + ScrHalfH + hightOffset,
											 guiTexture.pixelInset.width,
											 guiTexture.pixelInset.height);
		}
		// topCenter and rightCenter add their offsets to the far screen edge instead of
		// subtracting them, so positive values push the texture past that edge.
		if(isRootAt == rootAt.topCenter){
		guiTexture.pixelInset = new Rect(	 TexCenterW-TexW + ScrHalfW + widthOffset,
											 TexCenterH-TexH + ScrH + hightOffset,
											 guiTexture.pixelInset.width,
											 guiTexture.pixelInset.height);
		}
		if(isRootAt == rootAt.bottomCenter){
		guiTexture.pixelInset = new Rect(	 TexCenterW-TexW + ScrHalfW + widthOffset,
											 TexCenterH-TexH + hightOffset,
											 guiTexture.pixelInset.width,
											 guiTexture.pixelInset.height);
		}
		if(isRootAt == rootAt.leftCenter){
		guiTexture.pixelInset = new Rect(	 TexCenterW-TexW + widthOffset,
											 TexCenterH-TexH + ScrHalfH + hightOffset,
											 guiTexture.pixelInset.width,
											 guiTexture.pixelInset.height);
		}
		if(isRootAt == rootAt.rightCenter){
		guiTexture.pixelInset = new Rect(	 TexCenterW-TexW + ScrW + widthOffset,
											 TexCenterH-TexH + ScrHalfH + hightOffset,
											 guiTexture.pixelInset.width,
											 guiTexture.pixelInset.height);
		}
		// Ignores both offsets and places the texture flush in the top-right corner.
		if(isRootAt == rootAt.isExitButton){
		guiTexture.pixelInset = new Rect(	 ScrW-TexW,
											 ScrH-TexH,
											 guiTexture.pixelInset.width,
											 guiTexture.pixelInset.height);
		}
		
		if(HasCaption){
			if(Caption != null){
				Caption.transform.localPosition = new Vector3(0, 0, zSortOrder+1);
				// Centres the caption on the texture and lowers it by CaptionHeightFix; in the
				// example above it lands at (860, 590 - CaptionHeightFix).
				Caption.guiText.pixelOffset = new Vector2(	guiTexture.pixelInset.x + TexCenterW, 
															guiTexture.pixelInset.y + TexCenterH - CaptionHeightFix);
			}
		}
	}
}
