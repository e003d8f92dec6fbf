/*
 * Sets material slot 0 of this renderer from Car_Color using the saved CAR_COLOR (1–6). Start
 * applies the saved choice, and each select button saves and applies its color. Colors 2–6 apply
 * only when their CAR_1_COLOR_TEXTURE_n flag is 1.
 */
using UnityEngine;

public class Texture_Change : MonoBehaviour {
	public Material[] mats;
	public Material[] Car_Color;
	// Use this for initialization
	void Start () {
		// An unset CAR_COLOR reads as 0 and is treated as color 1; the value is 1-based, so color
		// n uses Car_Color[n-1].
		int VALUE=PlayerPrefs.GetInt("CAR_COLOR");
		if(VALUE==0) {
			VALUE=1;
		}
		// Renderer.materials returns a copy of the array, so the edited array must be assigned
		// back for the change to show.
		mats=GetComponent<Renderer>().materials;
		mats[0]=Car_Color[VALUE -1];
		GetComponent<Renderer>().materials=mats;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void BT_ColorSelect_1(){
		PlayerPrefs.SetInt("CAR_COLOR",1);
		mats=GetComponent<Renderer>().materials;
		mats[0]=Car_Color[0];
		GetComponent<Renderer>().materials=mats;
	}
	
	public void BT_ColorSelect_2(){
		// If the unlock flag is not 1, nothing is saved or changed.
		if(PlayerPrefs.GetInt("CAR_1_COLOR_TEXTURE_2")==1){
			PlayerPrefs.SetInt("CAR_COLOR",2);
			mats=GetComponent<Renderer>().materials;
			mats[0]=Car_Color[1];
			GetComponent<Renderer>().materials=mats;
		}
	}

	public void BT_ColorSelect_3(){
		if(PlayerPrefs.GetInt("CAR_1_COLOR_TEXTURE_3")==1){
			PlayerPrefs.SetInt("CAR_COLOR",3);
			mats=GetComponent<Renderer>().materials;
			mats[0]=Car_Color[2];
			GetComponent<Renderer>().materials=mats;
		}
	}

	public void BT_ColorSelect_4(){
		if(PlayerPrefs.GetInt("CAR_1_COLOR_TEXTURE_4")==1){
			PlayerPrefs.SetInt("CAR_COLOR",4);
			mats=GetComponent<Renderer>().materials;
			mats[0]=Car_Color[3];
			GetComponent<Renderer>().materials=mats;
		}
	}

	public void BT_ColorSelect_5(){
		if(PlayerPrefs.GetInt("CAR_1_COLOR_TEXTURE_5")==1){
			PlayerPrefs.SetInt("CAR_COLOR",5);
			mats=GetComponent<Renderer>().materials;
			mats[0]=Car_Color[4];
			GetComponent<Renderer>().materials=mats;
		}
	}

	public void BT_ColorSelect_6(){
		if(PlayerPrefs.GetInt("CAR_1_COLOR_TEXTURE_6")==1){
			PlayerPrefs.SetInt("CAR_COLOR",6);
			mats=GetComponent<Renderer>().materials;
			mats[0]=Car_Color[5];
			GetComponent<Renderer>().materials=mats;
		}
	}

}
