/*
 * Runs the truck selection screen. It seeds first-run values, then each frame shows the model for
 * the 1-based INDEX, sets its price, and locks or unlocks the start button by ownership. Next and
 * Prev cycle INDEX through 1–4 and save it, and Buy_Truck spends coins to mark the current truck
 * owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class Truck_Select : MonoBehaviour {
	/// <summary>
	/// 1-based index into Truck_Obj; Update reads Truck_Obj[INDEX-1], so the array needs at least 4
	/// entries.
	/// </summary>
	int INDEX=1;
	public GameObject[] Truck_Obj;
	public Text TotalCoin_TXT,BuyValue_TXT;
	public GameObject buy_Lock_Obj,StartBTN,Not_Enough_Can;
	int Buy_Value;
	public Button EndlessMode_BT;
	public GameObject Mode_Lock_Obj;
	
	public GameObject Spin_Obj_Can;
	
	// Use this for initialization
	void Start () {
		// Each first-run block is keyed on its own marker key, which reads 0 until it is set to
		// 100, so each block runs once.
		if(PlayerPrefs.GetInt("FIRST_TIME_DRIFT_VALUE_NEW")==0){
			PlayerPrefs.SetInt("TOTAL_DRIFT_COIN",1899999999);
			PlayerPrefs.SetInt("SELECTED_TRUCK",1);
			PlayerPrefs.SetInt("FIRST_TIME_DRIFT_VALUE_NEW",100);
		}
		if(PlayerPrefs.GetInt("FIRST_TIME_TRUCK_CHECK")==0){
			PlayerPrefs.SetInt("NEW_TRUCK_1_BUY",1);
			PlayerPrefs.SetInt("NEW_TRUCK_2_BUY",0);
			PlayerPrefs.SetInt("NEW_TRUCK_3_BUY",0);
			PlayerPrefs.SetInt("NEW_TRUCK_4_BUY",0);
			PlayerPrefs.SetInt("FIRST_TIME_TRUCK_CHECK",100);
		}
		
		if(PlayerPrefs.GetInt("FIRST_TIME_Spin_CHECK")==0){
			PlayerPrefs.SetInt("TOTAL_SPIN",3);
			PlayerPrefs.SetInt("FIRST_TIME_Spin_CHECK",100);
		}
		
		if(PlayerPrefs.GetInt("TOTAL_SPIN")>0){
			Spin_Obj_Can.SetActive(true);
		}
		
		// An unset SELECTED_TRUCK reads as 0 and falls back to truck 1.
		INDEX=PlayerPrefs.GetInt("SELECTED_TRUCK");
		if(INDEX==0){
			INDEX=1;
		}
	}
	
	public void Display_ADS(){
		GameObject AD_Script_Object=GameObject.Find("AD_Prefeb");
		if (AD_Script_Object) {
			AD_Script_Object.GetComponent<admobdemo>().Int_Ads_Show();
			AD_Script_Object.GetComponent<admobdemo>().bannerAD_Show();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Models are swapped only when the current one is inactive, which avoids redoing it every
		// frame.
		if(!Truck_Obj[INDEX -1].activeSelf){
			for(int i=0;i<Truck_Obj.Length;i++){
				Truck_Obj[i].SetActive(false);
			}
			Truck_Obj[INDEX -1].SetActive(true);
		}
		
		// Price for the current truck; truck 1 is free.
		if(INDEX==1){
			Buy_Value=0;
		}
		else if(INDEX==2){
			Buy_Value=7000;
		}
		else if(INDEX==3){
			Buy_Value=22000;
		}
		else if(INDEX==4){
			Buy_Value=35000;
		}
		BuyValue_TXT.text="BUY : "+Buy_Value;
		CHECK_Buy_OR_NOT();
		
		if(PlayerPrefs.GetInt("LVL_COMPLETED")>=5) {
			EndlessMode_BT.interactable=true;
			Mode_Lock_Obj.SetActive(false);
		}
		else{
			EndlessMode_BT.interactable=false;
			Mode_Lock_Obj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Wraps around: from 4, Next goes to 1, and from 1, Prev goes to 4.
	/// </summary>
	public void BT_TRUCK_Next(){
		if(INDEX<4){
			INDEX++;
		}
		else{
			INDEX=1;
		}
		PlayerPrefs.SetInt("SELECTED_TRUCK",INDEX);
	}
	
	public void BT_TRUCK_Prev(){
		if(INDEX>1){
			INDEX--;
		}
		else{
			INDEX=4;
		}
		PlayerPrefs.SetInt("SELECTED_TRUCK",INDEX);
	}
	
	public void Buy_Truck(){
		GameObject SoundScript_Object=GameObject.Find("SOUND");
		if (SoundScript_Object) {
			SoundScript_Object.GetComponent<Sound_Manager>().BT_CLICK_Sound();
		}
		
		string TRUCK_NAME="NEW_TRUCK_"+INDEX+"_BUY";
		
		// With 10000 coins and truck 2 (price 7000), 3000 remain and NEW_TRUCK_2_BUY becomes 1.
		// The else branch also runs when the truck is already owned.
		if(PlayerPrefs.GetInt("TOTAL_DRIFT_COIN")>=Buy_Value && PlayerPrefs.GetInt(TRUCK_NAME)==0) {
			PlayerPrefs.SetInt("TOTAL_DRIFT_COIN",PlayerPrefs.GetInt("TOTAL_DRIFT_COIN")-Buy_Value);
			
			PlayerPrefs.SetInt(TRUCK_NAME,1);
			
			if (SoundScript_Object) {
				SoundScript_Object.GetComponent<Sound_Manager>().BT_BUY_CLICK_Sound();
			}
		}
		else{
			if (SoundScript_Object) {
				SoundScript_Object.GetComponent<Sound_Manager>().Alert_Open_Sound();
			}
			Not_Enough_Can.SetActive(true);
		}
	}
	
	/// <summary>
	/// Locks the start button and its Scale_Animation while the current truck's buy flag is 0.
	/// </summary>
	void CHECK_Buy_OR_NOT(){
		string TRUCK_NAME="NEW_TRUCK_"+INDEX+"_BUY";
		if(PlayerPrefs.GetInt(TRUCK_NAME)==0) {
			buy_Lock_Obj.SetActive(true);
			StartBTN.GetComponent<Button>().interactable=false;
			StartBTN.GetComponent<Scale_Animation>().enabled=false;
		}
		else{
			buy_Lock_Obj.SetActive(false);
			StartBTN.GetComponent<Button>().interactable=true;
			StartBTN.GetComponent<Scale_Animation>().enabled=true;
		}
	}
}
