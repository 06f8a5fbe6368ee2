/*
 * Picks the HD or low-resolution texture by LevelProps.IsHD and sizes the inset to it, centred
 * horizontally on the object's position.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class HouseAdPos :  MonoBehaviour {

	public	Texture2D TexLD;
	public	Texture2D TexHD;

	void Start () {
		GUITexture	GUItex = guiTexture;
		GUItex.texture = LevelProps.IsHD ? TexHD:TexLD;
		Texture 	tex = GUItex.texture;
		GUItex.pixelInset = new Rect(-tex.width * 0.5f, Screen.height*0.5f-tex.height, tex.width, tex.height);
	}
}
