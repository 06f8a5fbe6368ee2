/*
 * Shows one of three first-start help images, chosen by the stored "FirstStartState" value 1, 2 or
 * 3. A click released over the enabled Continue button loads the track scene numbered by
 * "ContinueLoadingID".
 */
using UnityEngine;

public class FirstStartHelp : MonoBehaviour {

	public GUITexture basic;
	public GUITexture junk;
	public GUITexture inverse;
	public TouchButton Continue;
	
	int loadID;
		
	[System.Serializable]
	public class TouchButton{
		public GUITexture texture;
		public GUIText caption;	
	}
	
	void Start () {
		if(PlayerPrefs.HasKey("FirstStartState") && PlayerPrefs.HasKey("ContinueLoadingID")){
			basic.enabled =  (PlayerPrefs.GetInt("FirstStartState") == 1 ? true : false);
			junk.enabled =  (PlayerPrefs.GetInt("FirstStartState") == 2 ? true : false);
			inverse.enabled =  (PlayerPrefs.GetInt("FirstStartState") == 3 ? true : false);
			loadID = PlayerPrefs.GetInt("ContinueLoadingID");
		}else{
			LevelProps.setLoadString("SelectMenu");
			Application.LoadLevel("loader");
		}
	}
	
	void Update() {
		if(Input.GetMouseButtonUp(0)){	
			#region ButtonInput
			if(Continue != null && Continue.texture != null && Continue.texture.HitTest(Input.mousePosition) && Continue.texture.enabled == true){
				Application.LoadLevel("TrackID_"+loadID);
			}
			#endregion

		}
	}
}
