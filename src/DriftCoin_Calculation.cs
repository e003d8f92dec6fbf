/*
 * Counts drift coins while the PlayerPrefs key DRIFT_START is 1. Update starts one self-repeating
 * coroutine per drift, and each pass adds one coin every 0.1 seconds. Once Drift goes false, the
 * chain waits one second, hides the coin animation, adds Drift_TMP to TOTAL_DRIFT_COIN and resets
 * the count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DriftCoin_Calculation : MonoBehaviour {

	public Text TotalCoin_TXT, DriftCoin_TXT;
	public GameObject DriftCoinAnim_Obj;
	private int Drift_TMP;
	private bool Drift;
	private bool ANIM_STOP;

	// Use this for initialization
	void Start () {

		Drift_TMP = 0;

	}
	
	// Update is called once per frame
	void Update () {

		TotalCoin_TXT.text = "COIN : " + PlayerPrefs.GetInt("TOTAL_DRIFT_COIN");
		DriftCoin_TXT.text = "DRIFT  +" + Drift_TMP;

		// Drift stays true while DRIFT_START stays 1, so one coroutine chain runs per drift.
		if(PlayerPrefs.GetInt("DRIFT_START") == 1 && Drift == false) {
			Drift = true;
			StartCoroutine(Drift_Coin_Animation());
		} else if(PlayerPrefs.GetInt("DRIFT_START") != 1) {
			Drift = false;
		}

	}

	IEnumerator Drift_Coin_Animation() {
		yield return new WaitForSeconds(0.1f);

		// The coin is counted before Drift is checked, so a drift ending at about 0.35 s yields
		// four coins: 0.1, 0.2, 0.3 and 0.4.
		Drift_TMP = Drift_TMP + 1;

		if(Drift) {
			DriftCoinAnim_Obj.SetActive(true);
			StartCoroutine(Drift_Coin_Animation());
		}
		else {
			yield return new WaitForSeconds(1.0f);
			DriftCoinAnim_Obj.SetActive(false);
			PlayerPrefs.SetInt("TOTAL_DRIFT_COIN", PlayerPrefs.GetInt("TOTAL_DRIFT_COIN") + Drift_TMP );
			Drift_TMP = 0;
			StopCoroutine(Drift_Coin_Animation());
		}
		
	}

}
