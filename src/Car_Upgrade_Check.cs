using UnityEngine;

public class Car_Upgrade_Check : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// 업그레이드된 엔진 파워를 적용
		GetComponent<RCC_CarControllerV3>().engineTorque = PlayerPrefs.GetInt("CAR_1_ENGINE");
		// Values come straight from PlayerPrefs; an unset key yields 0 speed.
		GetComponent<RCC_CarControllerV3>().maxspeed = PlayerPrefs.GetInt("CAR_1_SPEED");
		// Applies to whichever car has this script, though keys are CAR_1.
		GetComponent<RCC_CarControllerV3>().brake = PlayerPrefs.GetInt("CAR_1_BRAKE");

	}

	// Update is called once per frame
	void Update () {

	}
}
