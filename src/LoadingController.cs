/*
 * Runs a loading screen. Start builds three layered GUITextures: a randomly chosen house ad at the
 * top, a bar overlay below it, and a progress bar inside the overlay. It also shows a random tip,
 * picks the next scene and a quality level from stored settings, and starts the Load coroutine.
 * Load sets the bar's width from the lpo transform's x position while its animation plays, then
 * loads the chosen scene. Update opens a link when the ad's clickable area is clicked, and the
 * clickOnce flag it shares with Load allows that only once, and only after Load's first
 * half-second.
 */
using UnityEngine;
using System.Collections;

public class LoadingController: MonoBehaviour {

	public string LevelToLoad = string.Empty;
	public float WaitBeforeLoad = 0.1f;
	public bool enableHouseAds = true;
	public BackLink useBackLink;
	public enum BackLink { GooglePlay, SlideMe, QuasavioWebsite }
	public 	Transform lpo;
	public 	bool isAmLoader = false;


	/// <summary>
	/// Starts true so clicks are ignored until Load clears it; Update sets it back after the first
	/// link opens.
	/// </summary>
	private 	bool clickOnce = true;


	[System.Serializable] public class HouseAd{
		public string name;
		public Texture2D LD;
	}
	public 	HouseAd[] houseAds;
	
	
	[System.Serializable] public class Visual{
		public int BarWidthInsetInPx = 10;
		/// <summary>
		/// Start overwrites this with the overlay width minus twice BarWidthInsetInPx, e.g. 497 -
		/// 2*10 = 477.
		/// </summary>
		[HideInInspector] public int MaxExpansionInPx = 477;
		public Texture2D BarOverlayLD;
		public Vector2  BarRelativePos;

		public Texture2D statusLD;
		public GUIText tip;
	}
	public Visual visuals;
	

	private GUITexture bar;
	private GUITexture barRef;
	private GUITexture hAd;
	private GUIText progessText;

	void Start(){
		
		// Zero scale lets pixelInset alone set each texture's screen rectangle; the z values 10, 9
		// and 8 give the three layers distinct draw order.
		hAd = new GameObject ("houseAd").AddComponent<GUITexture>();
		hAd.transform.localScale = new Vector3(0,0,1);
		hAd.transform.position  = new Vector3(0,0,10);

		// Random.Range with ints excludes the upper bound, so every entry can be picked; houseAds
		// needs at least one entry or the indexing throws.
		int rand = Random.Range(0,houseAds.Length);
		hAd.texture = houseAds[rand].LD;
		Texture tex = hAd.texture;
		// Centres the ad horizontally with its top edge at the top of the screen, since pixelInset
		// y counts up from the bottom.
		hAd.pixelInset = new Rect(Screen.width*0.5f-tex.width*0.5f,Screen.height-tex.height,tex.width,tex.height);

		barRef = new GameObject ("status_bar_overlay").AddComponent<GUITexture>();
		barRef.transform.localScale = new Vector3(0,0,1);
		barRef.transform.position  = new Vector3(0,0,9);
		barRef.texture = visuals.BarOverlayLD;
		// Centres the overlay, shifted left by BarRelativePos.x, with its top just under the ad's
		// bottom edge, lowered further by BarRelativePos.y.
		barRef.pixelInset = new Rect(-barRef.texture.width*0.5f+Screen.width*0.5f-visuals.BarRelativePos.x,hAd.pixelInset.y-barRef.texture.height-visuals.BarRelativePos.y,barRef.texture.width,barRef.texture.height);

		bar = new GameObject ("status_bar").AddComponent<GUITexture>();
		bar.transform.localScale = new Vector3(0,0,1);
		bar.transform.position  = new Vector3(0,0,8);

		bar.texture = visuals.statusLD;
		visuals.MaxExpansionInPx = Mathf.RoundToInt(barRef.texture.width - visuals.BarWidthInsetInPx*2);
		
		// The bar starts 1 px wide at the left end of the overlay's usable span (overlay centre
		// minus half of MaxExpansionInPx), raised by the inset.
		origRect = new Rect(barRef.pixelInset.x+(barRef.pixelInset.width*0.5f)-(visuals.MaxExpansionInPx*0.5f),barRef.pixelInset.y+visuals.BarWidthInsetInPx,1,bar.texture.height);
		bar.pixelInset = origRect;

		// Only the upper-right quarter of the ad counts as clickable; GUI y grows upwards from the
		// bottom, so it starts half the ad's height above its bottom edge.
		clickRect = new Rect(hAd.pixelInset.x+hAd.pixelInset.width*0.5f,hAd.pixelInset.y+hAd.pixelInset.height*0.5f,hAd.pixelInset.width*0.5f,hAd.pixelInset.height*0.5f);

		int tipInt = Random.Range(0,LevelProps.LoadingTips.Length);
		visuals.tip.enabled = true;
		visuals.tip.text = LevelProps.LoadingTips[tipInt].hint;

		// The loader variant seeds the help prefs only when they are missing, resets comes_from
		// and the audio timestamp, and always goes to MainMenu; otherwise the scene name comes
		// from LevelProps.
		if(isAmLoader){
			// initial check for the "Let me try for you" help status.
			if(!PlayerPrefs.HasKey("LoadHelpFirstStart")){
				PlayerPrefs.SetInt("LoadHelpFirstStart",0);
			}

			if(!PlayerPrefs.HasKey("CallHelpState")){
				PlayerPrefs.SetInt("CallHelpState",3);
			}
			PlayerPrefs.SetInt("comes_from",0);
			PlayerPrefs.SetFloat("AudioTimeStamp",0);
			LevelToLoad = "MainMenu";
		}
		else{
			LevelToLoad = LevelProps.getLoadString();
		}
		
		if (!enableHouseAds){
			Destroy(GameObject.Find("houseAd").gameObject);
		}

		// A speed between 0.7 and 1 makes the animation, and so the wait, last between 1 and about
		// 1.43 times its normal length.
		float speedVar = Random.Range(0.7f,1f);
		lpo.animation["LPO_1"].speed = speedVar;
		lpo.animation.Play();

		// Decide here if to load a game with shad and aa or not.
		int qLvl = 0;
		// Both flags on gives level 3, shadow only 2, aa only 1, neither 0.
		if(PlayerPrefs.GetInt("settings_shadow")==1 && PlayerPrefs.GetInt("settings_aa") ==1){
			qLvl = 3;
		}
		else if(PlayerPrefs.GetInt("settings_shadow") == 1){
			qLvl = 2;
		}
		else if(PlayerPrefs.GetInt("settings_aa") == 1){
			qLvl = 1;
		}
		else{
			qLvl = 0;
		}
		QualitySettings.SetQualityLevel(qLvl,true);

		StartCoroutine(Load());
	}

	void Update(){
		// Only the first click inside clickRect after Load clears clickOnce opens a link; the
		// default case matches the website choice.
		if(Input.GetMouseButtonDown(0) && clickRect.Contains(Input.mousePosition) && clickOnce == false){
			clickOnce = true;
			switch (useBackLink){
				case BackLink.GooglePlay:
					Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
					break;
				case BackLink.SlideMe:
					Application.OpenURL("http://slideme.org/user/examplegames");
					break;
				case BackLink.QuasavioWebsite:
					Application.OpenURL("http://www.examplegames.example");
					break;
				default:
					Application.OpenURL("http://www.examplegames.example");
					break;
			}
			
		}
	}

	IEnumerator Load(){
		yield return new WaitForSeconds(0.5f);
		clickOnce = false;
		if(WaitBeforeLoad>0)
			yield return new WaitForSeconds(WaitBeforeLoad);
		while(lpo.animation.isPlaying){
			// Mathf.Lerp clamps its factor to 0..1, so lpo's x position acts as progress: x = 0.5
			// with MaxExpansionInPx 477 gives a 238.5 px bar.
			bar.pixelInset = new Rect(origRect.x,origRect.y,Mathf.Lerp(0,visuals.MaxExpansionInPx,lpo.transform.position.x),origRect.height);
			yield return new WaitForEndOfFrame();
		}
		// The scene loads one second after the animation stops, with the bar left at its last
		// width.
		yield return new WaitForSeconds(1f);

		Application.LoadLevel(LevelToLoad);
	}

	private Rect origRect;
	private Rect clickRect;

}
