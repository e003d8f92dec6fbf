/*
 * Updates a Text component every frame, choosing what to show from the game object's name: coin
 * total, checkpoint progress, spin count or a remaining time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Text_Label : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.name=="Coin_Text"){
			GetComponent<Text>().text=""+PlayerPrefs.GetInt("TOTAL_DRIFT_COIN");
		}
		
		if(gameObject.name=="Target_Text"){
			GetComponent<Text>().text="Target - "+CheckPoint_PLUS.Current_Point+"/"+CheckPoint_PLUS.Total_Point;
		}
		
		if(gameObject.name=="TOTAL_SPIN_TXT"){
			GetComponent<Text>().text="SPIN - "+PlayerPrefs.GetInt("TOTAL_SPIN");
		}
		
		if(gameObject.name=="Enable_Time_CHK"){
			if(PlayerPrefs.GetInt("ENABLE_TIME")>0){
				// Formats seconds as mm:ss; 125 gives minutes 2 and sec 5, shown as "02:05". A
				// value of 0 or less shows an empty string.
				float Second_Value=PlayerPrefs.GetInt("ENABLE_TIME");
				float minutes = Mathf.Floor(Second_Value / 60);
				float sec= Second_Value % 60;
				GetComponent<Text>().text=""+minutes.ToString("00") + ":" + sec.ToString("00");
			}
			else{
				GetComponent<Text>().text="";
			}	
		}
	}
}
