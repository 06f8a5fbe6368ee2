/*
 * Places this GUIText at the screen centre plus fixed pixel offsets, once on wake; integer halving
 * drops the odd pixel.
 */
using UnityEngine;

public class GuiTextPos : MonoBehaviour {
	
	public int WidthOffsetAdditive;
	public int HeightOffsetAdditive;
	
	void Awake () {
		int TexCenterW = Mathf.RoundToInt(Screen.width/2);
		int TexCenterH = Mathf.RoundToInt(Screen.height/2);
												
		guiText.pixelOffset = new Vector2(	 TexCenterW + WidthOffsetAdditive,
											 TexCenterH + HeightOffsetAdditive
											 );
	}
}
