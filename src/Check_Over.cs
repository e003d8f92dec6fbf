using UnityEngine;

public class Check_Over : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	// 충돌 감지
	void OnTriggerEnter(Collider other) {

		// Hazard contact ends the game only in mode 2; other modes ignore this trigger.
		if(PlayerPrefs.GetInt("MODE_TYPE") == 2) {
			if(other.gameObject.CompareTag("Player") && gameObject.CompareTag("GameOver")) {
				// Sets a static flag that PlayArea reads; nothing here resets it.
				PlayArea.CHK_GameOver = 1;
			}
		}
	}
}
