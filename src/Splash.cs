/*
 * Drives the main menu. Start seeds saved settings on first run, applies the audio settings,
 * unlocks level buttons up to the saved progress and shows a banner ad a second later. Button
 * handlers switch between the splash, car-select and level-select canvases by toggling
 * Canvas.enabled, and a level button stores its number in LVL_NO before loading the "Loading"
 * scene. Sounds and ads go through objects found by name ("SOUND", "AD_Prefeb"), and each call is
 * skipped when the object is absent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Splash : MonoBehaviour {
	public Canvas LevelSelect_Can,Splash_Can,CarSelect_Can,Quit_Can,NotEnough_Can;
	public Animation Home_Anim;
	public GameObject Exit_Obj_Can,Splash_Obj,RateDialog_Obj;
	public RawImage Sound,Music,Sound2,Music2;
	public Texture Sound_ON,Sound_OFF,Music_ON,Music_OFF;
	public Button[] LVL_BTN;
	public GameObject[] Lock_Obj,SelectedLvl_Obj;
	
	// Use this for initialization
	void Start () {
		// GetInt returns 0 for a key that was never saved, so this block runs only until
		// DEFAULT_VALUES is set to 100 at its end.
		if(PlayerPrefs.GetInt("DEFAULT_VALUES")==0){
			PlayerPrefs.SetInt("LVL_NO",1);
			PlayerPrefs.SetInt("LVL_COMPLETED",1);
			
			PlayerPrefs.SetInt("CONTROL_NO",3);
			
			PlayerPrefs.SetInt("CURRENT_GOLD",1000);
			
			PlayerPrefs.SetInt("DEFAULT_VALUES",100);
		}
		
		// Runs on every start, so CONTROL_NO is 1 after Start even on the first run, when the
		// block above has just written 3.
		PlayerPrefs.SetInt("CONTROL_NO",1);
		
		AudioListener.volume=1;
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		
		// Runs before SOUND and CAR_SOUND are reset to 0 below, so CheckSound_Music sees the
		// previously saved SOUND value.
		CheckSound_Music();
		
		PlayerPrefs.SetInt("SOUND",0);
		PlayerPrefs.SetInt("CAR_SOUND",0);
		
		// Zero-based button i unlocks when LVL_COMPLETED >= i+1; with LVL_COMPLETED 3, buttons 0–2
		// are enabled and the rest locked. Lock_Obj must have at least as many entries as LVL_BTN.
		for(int i=0;i<LVL_BTN.Length;i++){
			if(PlayerPrefs.GetInt("LVL_COMPLETED")>=(i+1)){
				LVL_BTN[i].interactable=true;
				Lock_Obj[i].SetActive(false);
			}
			else{
				LVL_BTN[i].interactable=false;
				Lock_Obj[i].SetActive(true);
			}
		}
		StartCoroutine (DelayBanner());
	}
	
	/// <summary>
	/// Waits one second, then shows the banner if an "AD_Prefeb" object exists.
	/// </summary>
	IEnumerator DelayBanner(){
		yield return new WaitForSeconds(1);
		GameObject AD_Script_Object=GameObject.Find("AD_Prefeb");
		if (AD_Script_Object) {
			AD_Script_Object.GetComponent<admobdemo>().bannerAD_Show();
		}
	}
	
	public void Rate_Popup_Open(){
		// Opens only while the rate flag is still 0 and at least three levels are completed.
		if(PlayerPrefs.GetInt("RatE_CLICKKKK")==0 && PlayerPrefs.GetInt("LVL_COMPLETED")>=3){
			RateDialog_Obj.SetActive(true);	
		}
	}
	
	public void Rate_YES(){
		PlayerPrefs.SetInt("RatE_CLICKKKK",1);
	}
	
	/// <summary>
	/// Counts declines while the flag is 0; counts 1, 2 and 3 keep the prompt available, and the
	/// fourth makes the count exceed 3 and sets the flag, so Rate_Popup_Open stops showing it.
	/// </summary>
	public void Rate_NO(){
		if(PlayerPrefs.GetInt("RatE_CLICKKKK")==0){
			PlayerPrefs.SetInt("RATE_NO_CLIK",PlayerPrefs.GetInt("RATE_NO_CLIK")+1);
			if(PlayerPrefs.GetInt("RATE_NO_CLIK")>3){
				PlayerPrefs.SetInt("RatE_CLICKKKK",1);
			}
		}
	}
	
	void Update () {
		// Escape opens the exit prompt only from the splash screen and only when the prompt is not
		// already open.
		if (Input.GetKeyDown(KeyCode.Escape) && Splash_Obj.activeSelf && !Exit_Obj_Can.activeSelf) {
			BT_Quit();
		}
	}
	
	/// <summary>
	/// SOUND 0 maps to CAR_SOUND 0 and any other value to 1; MUSIC 0 means background music plays,
	/// any other value stops it.
	/// </summary>
	void CheckSound_Music(){
		if(PlayerPrefs.GetInt("SOUND")==0){
			PlayerPrefs.SetInt("CAR_SOUND",0);
		}
		else{
			PlayerPrefs.SetInt("CAR_SOUND",1);
		}
		
		if(PlayerPrefs.GetInt("MUSIC")==0){
			GameObject SoundScript_Object=GameObject.Find("SOUND");
			if (SoundScript_Object) {
				SoundScript_Object.GetComponent<Sound_Manager>().BG_Play();
			}
		}
		else{
			GameObject SoundScript_Object=GameObject.Find("SOUND");
			if (SoundScript_Object) {
				SoundScript_Object.GetComponent<Sound_Manager>().BG_Stop();
			}
		}
	}
	
	public void Sound_BT(){
		BT_Sound();
	}
	
	/// <summary>
	/// Toggles MUSIC between 0 (playing) and 1 (stopped) and starts or stops the background music
	/// to match.
	/// </summary>
	public void Music_BT(){
		BT_Sound();
		
		if(PlayerPrefs.GetInt("MUSIC")==0){
			PlayerPrefs.SetInt("MUSIC",1);
			GameObject SoundScript_Object=GameObject.Find("SOUND");
			if (SoundScript_Object) {
				SoundScript_Object.GetComponent<Sound_Manager>().BG_Stop();
			}
		}
		else{
			PlayerPrefs.SetInt("MUSIC",0);
			GameObject SoundScript_Object=GameObject.Find("SOUND");
			if (SoundScript_Object) {
				SoundScript_Object.GetComponent<Sound_Manager>().BG_Play();
			}
		}
	}
	
	public void Call_ADS_FullScreen(){
		GameObject AD_Script_Object=GameObject.Find("AD_Prefeb");
		if (AD_Script_Object) {
			AD_Script_Object.GetComponent<admobdemo>().Int_Ads_Show();
		}
	}
	
	/// <summary>
	/// Canvases stay active and are only hidden or shown through enabled.
	/// </summary>
	public void BT_Play_Click() {
		BT_Sound();
		Splash_Can.enabled=false;
		CarSelect_Can.enabled=true;
		LevelSelect_Can.enabled=false;
	}
	
	public void BT_CarSelect_Back(){
		BT_Sound();
		Splash_Can.enabled=true;
		CarSelect_Can.enabled=false;
		LevelSelect_Can.enabled=false;
		Home_Anim.Play();
	}
	
	public void BT_CarSelect_NEXT(){
		BT_Sound();
		
		LevelSelect_Can.enabled=true;
		CarSelect_Can.enabled=false;
		
	}
	
	public void BT_LVLSelect_Back(){
		BT_Sound();
		
		LevelSelect_Can.enabled=false;
		CarSelect_Can.enabled=true;
		
	}
	
	public void BT_RateUS(){
		BT_Sound();
	}
	
	public void BT_MoreGame(){
		BT_Sound();
	}
	
	public void BT_Share(){
		BT_Sound();
	}
	
	public void BT_Quit(){
		BT_Alert_Sound();
		Exit_Obj_Can.SetActive(true);
	}
	
	public void BT_Quit_YES(){
		BT_Sound();
		Application.Quit();
	}
	
	public void BT_Quit_NO(){
		BT_Sound();
		Exit_Obj_Can.SetActive(false);
	}

	public void BT_NotEnough_Open(){
		BT_Alert_Sound();
		NotEnough_Can.enabled=true;
	}
	
	public void BT_NotEnough_Close(){
		BT_Sound();
		NotEnough_Can.enabled=false;
	}
	
	/// <summary>
	/// MODE_TYPE is 1 here and 2 in Mode_Level.
	/// </summary>
	public void Mode_Endless() {
		BT_Sound();
		PlayerPrefs.SetInt("MODE_TYPE",1);
	}
	
	public void Mode_Level() {
		BT_Sound();
		PlayerPrefs.SetInt("MODE_TYPE",2);
	}
	/// <summary>
	/// Callers must write LVL_NO before this, as the BT_Level_n handlers do.
	/// </summary>
	public void BT_Play() {
		BT_Sound();
		Application.LoadLevel("Loading");
		
	}
	
	/// <summary>
	/// Each BT_Level_n handler stores n in LVL_NO and then calls BT_Play.
	/// </summary>
	public void BT_Level_1() {
		PlayerPrefs.SetInt("LVL_NO",1);
		BT_Play();
	}
	
	public void BT_Level_2() {
		PlayerPrefs.SetInt("LVL_NO",2);
		BT_Play();
	}
	
	public void BT_Level_3() {
		PlayerPrefs.SetInt("LVL_NO",3);
		BT_Play();
	}
	
	public void BT_Level_4() {
		PlayerPrefs.SetInt("LVL_NO",4);
		BT_Play();
	}
	
	public void BT_Level_5() {
		PlayerPrefs.SetInt("LVL_NO",5);
		BT_Play();
	}
	
	public void BT_Level_6() {
		PlayerPrefs.SetInt("LVL_NO",6);
		BT_Play();
	}
	
	public void BT_Level_7() {
		PlayerPrefs.SetInt("LVL_NO",7);
		BT_Play();
	}
	
	public void BT_Level_8() {
		PlayerPrefs.SetInt("LVL_NO",8);
		BT_Play();
	}
	
	public void BT_Level_9() {
		PlayerPrefs.SetInt("LVL_NO",9);
		BT_Play();
	}
	
	public void BT_Level_10() {
		PlayerPrefs.SetInt("LVL_NO",10);
		BT_Play();
	}
	
	/// <summary>
	/// Looks up "SOUND" on every call, so the click sound works whichever object holds
	/// Sound_Manager at the time.
	/// </summary>
	void BT_Sound(){
		GameObject SoundScript_Object=GameObject.Find("SOUND");
		if (SoundScript_Object) {
			SoundScript_Object.GetComponent<Sound_Manager>().BT_CLICK_Sound();
		}
	}
	
	void BT_Alert_Sound(){
		GameObject SoundScript_Object=GameObject.Find("SOUND");
		if (SoundScript_Object) {
			SoundScript_Object.GetComponent<Sound_Manager>().Alert_Open_Sound();
		}
	}
}
