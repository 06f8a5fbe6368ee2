/*
 * Runs a touch-driven help walkthrough whose position is stepCount, starting from the stored
 * "CallHelpState": -1 is a quick-help prompt, 0 to 2 are basic pages and 3 to 5 are HUD overlay
 * pages. Each button that moves the step does so in a fixed order: change stepCount, then
 * RefreshButtons to show that step's buttons, then StepProcess to show its images. Leaving stores
 * "LoadHelpFirstStart" as 1 and hands the main menu, HD or not, to the "loader" scene.
 */
using UnityEngine;
using System.Collections;

public class HelpController : MonoBehaviour {

	public GUITexture[] BaseHelp;
	public GUITexture[] HudHelp;
	public TouchButton Next;
	public TouchButton Previous;
	public TouchButton Skip;
	public TouchButton Ok;
	public TouchButton QuickYes;
	public TouchButton QuickNo;
	public TouchButton QuickMaybe;
	private int stepCount;
	
	private bool loadHD;
		
	[System.Serializable]
	public class TouchButton{
		public GUITexture texture;
		public GUIText caption;	
	}

	void Start() {
		
		loadHD = LevelProps.IsHD;
		
		// Hides each help image that has a texture before the stored step is shown.
		for(int i= 0; i < BaseHelp.Length; i++){
			if(BaseHelp[i].texture != null){BaseHelp[i].enabled = false;}
		}
		
		for(int i= 0; i < HudHelp.Length; i++){
			if(HudHelp[i].texture != null){HudHelp[i].enabled = false;}
		}
		
		if(!PlayerPrefs.HasKey("CallHelpState"))
		{
			PlayerPrefs.SetInt("CallHelpState",0);
		}
		
		stepCount = PlayerPrefs.GetInt("CallHelpState");
		
		RefreshButtons();
		StepProcess(stepCount);
		
		
		
		print(stepCount);
		

	}
		
	void Update () {

		// Each finished touch is tested against every button, and the enabled check means a button
		// responds only at the steps where RefreshButtons shows it.
		int fingerCount = Input.touchCount;
    	for (int t = 0; t < fingerCount; t++){
		
		Touch touch = Input.GetTouch(t);
		#region ButtonInput
		//START QUICKHELP
		if(touch.phase == TouchPhase.Ended && QuickYes != null && QuickYes.texture != null && QuickYes.texture.HitTest(touch.position) && QuickYes.texture.enabled == true){

			// Yes and Maybe both skip the basic pages and go straight to the first HUD page.
			stepCount = 3;
			RefreshButtons();
			StepProcess(stepCount);
		}
		if(touch.phase == TouchPhase.Ended && QuickMaybe != null && QuickMaybe.texture != null && QuickMaybe.texture.HitTest(touch.position) && QuickMaybe.texture.enabled == true){

			stepCount = 3;
			RefreshButtons();
			StepProcess(stepCount);
		}
		if(touch.phase == TouchPhase.Ended && QuickNo != null && QuickNo.texture != null && QuickNo.texture.HitTest(touch.position) && QuickNo.texture.enabled == true){
				PlayerPrefs.SetInt("LoadHelpFirstStart",1);
			if(loadHD)
			{
				LevelProps.setLoadString("MainMenu_HD");
				Application.LoadLevel("loader");
			}
			else
			{
				LevelProps.setLoadString("MainMenu");
				Application.LoadLevel("loader");
			}
		}
		//END QUICKHELP
		
		
		
		
		if(touch.phase == TouchPhase.Ended && Next != null && Next.texture != null && Next.texture.HitTest(touch.position) && Next.texture.enabled == true){

			stepCount = stepCount +1;
			RefreshButtons();
			StepProcess(stepCount);
		}
		
		if(touch.phase == TouchPhase.Ended && Ok != null && Ok.texture != null && Ok.texture.HitTest(touch.position) && Ok.texture.enabled == true){
			// Ok advances through HUD pages 3 to 5; pressed on page 5, it leaves for the main
			// menu.
			if(stepCount < 5){
				stepCount = stepCount +1;
				RefreshButtons();
				StepProcess(stepCount);
			}else{
				
				// This is the same exit path that Skip and No take.
				PlayerPrefs.SetInt("LoadHelpFirstStart",1);
			if(loadHD)
			{
				LevelProps.setLoadString("MainMenu_HD");
				Application.LoadLevel("loader");
			}
			else
			{
				LevelProps.setLoadString("MainMenu");
				Application.LoadLevel("loader");
			}
				
			}
		}
		
		if(touch.phase == TouchPhase.Ended && Previous != null && Previous.texture != null && Previous.texture.HitTest(touch.position) && Previous.texture.enabled == true){
			// Previous is shown only at steps 1 and 2, so this lands on 0 or 1.
			stepCount = stepCount -1;
			print(stepCount);
			RefreshButtons();
			StepProcess(stepCount);
		}
		
		if(touch.phase == TouchPhase.Ended && Skip != null && Skip.texture != null && Skip.texture.HitTest(touch.position) && Skip.texture.enabled == true){

			PlayerPrefs.SetInt("LoadHelpFirstStart",1);
			
			if(loadHD)
			{
				LevelProps.setLoadString("MainMenu_HD");
				Application.LoadLevel("loader");
			}
			else
			{
				LevelProps.setLoadString("MainMenu");
				Application.LoadLevel("loader");
			}
		}
		#endregion
		}
	}
	
	#region FUNCTIONS
	
	void RefreshButtons () 
	{
		// Visibility by step: -1 shows only the three quick buttons; 0 shows Next and Skip; 1 and
		// 2 add Previous; 3 and above show only Ok.
		Previous.texture.enabled = (stepCount > 0 && stepCount < 3 ? true:false);
		Previous.caption.enabled = (stepCount > 0 && stepCount < 3 ? true:false);
		
		Next.texture.enabled = (stepCount <= 2 && stepCount != -1 ? true:false);
		Next.caption.enabled = (stepCount <= 2 && stepCount != -1 ? true:false);
		
		Ok.texture.enabled = (stepCount >= 3 ? true:false);
		Ok.caption.enabled = (stepCount >= 3 ? true:false);
		
		Skip.texture.enabled = (stepCount < 3 && stepCount != -1 ? true:false);
		Skip.caption.enabled = (stepCount < 3 && stepCount != -1 ? true:false);
		
		QuickYes.texture.enabled = (stepCount == -1 ? true:false);
		QuickYes.caption.enabled = (stepCount == -1 ? true:false);
			
		QuickNo.texture.enabled = (stepCount == -1 ? true:false);
		QuickNo.caption.enabled = (stepCount == -1 ? true:false);
		
		QuickMaybe.texture.enabled = (stepCount == -1 ? true:false);
		QuickMaybe.caption.enabled = (stepCount == -1 ? true:false);
	}	
	
	void StepProcess(int count)
	{
		
		// Needs at least four BaseHelp and six HudHelp entries. Each basic page is on only at its
		// own step, so at most one basic page stays visible whichever way the step moves.
		if(count == -1)
		{
			BaseHelp[3].enabled = true; //QUICKHELP TEXTE
		}else{BaseHelp[3].enabled = false;}
		
		if(count == 0){
			BaseHelp[0].enabled = true;
		}else{BaseHelp[0].enabled = false;}
		
		if(count == 1){BaseHelp[1].enabled = true;
		}else{BaseHelp[1].enabled = false;}
		// Step 2 is the last basic page, so Next gets a different caption there; every other step
		// restores the default.
		if(count == 2){
			BaseHelp[2].enabled = true;
			Next.caption.text = "Last Step >";
		}else{
			Next.caption.text = "Next >";
			BaseHelp[2].enabled = false;
		}
			
		// Steps 3 to 5 fade their overlays in through CycleHudHelp, and the overlays of the other
		// HUD steps are switched off here; HudHelp[0] stays on for every step from 3 up.
		if(count == 3){StartCoroutine( CycleHudHelp(true, false) );
		}else{HudHelp[1].enabled = false; HudHelp[2].enabled = false;}
		
		if(count == 4){StartCoroutine( CycleHudHelp(false, true) );
		}else{HudHelp[4].enabled = false;}
		
		if(count == 5){StartCoroutine( CycleHudHelp(false, false) );
			Ok.caption.text = "To Main Menu";
		}else{Ok.caption.text = "Ok"; HudHelp[3].enabled = false; HudHelp[5].enabled = false;}
		
		if(count >= 3){HudHelp[0].enabled = true;
		}else{HudHelp[0].enabled = false;}
		
		
	}
	
	#endregion
	
	#region COROUTINE
	
	/// <summary>
	/// stepThree shows overlays 1 then 2, stepFour shows 4, neither shows 3 then 5; each needs an
	/// Animation with a "help_alpha_in" clip.
	/// </summary>
	public IEnumerator CycleHudHelp (bool stepThree, bool stepFour) {
		if(stepThree){
			HudHelp[1].enabled = true;
			HudHelp[1].animation.Play("help_alpha_in");
			yield return new WaitForSeconds(0.6f);
			// Shown only if the player is still on step 3 after the wait.
			if(stepCount == 3){
				HudHelp[2].enabled = true;
				HudHelp[2].animation.Play("help_alpha_in");
			}
		}else if(stepFour){
			HudHelp[4].enabled = true;
			HudHelp[4].animation.Play("help_alpha_in");
		}else{
			HudHelp[3].enabled = true;
			HudHelp[3].animation.Play("help_alpha_in");
			yield return new WaitForSeconds(0.6f);
			HudHelp[5].enabled = true;
			HudHelp[5].animation.Play("help_alpha_in");
		}
	}
	
	#endregion
}
