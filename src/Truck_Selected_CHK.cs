using UnityEngine;

public class Truck_Selected_CHK : MonoBehaviour {
	public GameObject[] Truck_Obj;
	int INDEX;
	// Use this for initialization
	void Start () {
		// Only truck 1 shows the first object. Any other selection, including an unset 0, shows
		// the second.
		INDEX=PlayerPrefs.GetInt("SELECTED_TRUCK");
		if(INDEX==1){
			Truck_Obj[0].SetActive(true);
			Truck_Obj[1].SetActive(false);
		}
		else{
			Truck_Obj[0].SetActive(false);
			Truck_Obj[1].SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
