/*
 * Pulses the object's scale toward 1.2 and back toward 1 in repeating 0.4-second phases, closing
 * 5% of the gap each frame. Delay_Scale restarts itself to loop. Scale_Ani_Stop ends the loop, and
 * Start_Stop lets Scale_Ani_Start resume it only once after each stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 텍스트나 버튼의 시야 끄떘거림을 설정 할 수 있음..
public class Scale_Animation : MonoBehaviour {

	private bool Scaling;
	private bool Start_Stop = true;

	void Start () {
		Start_Stop = true;
		Scale_Ani_Start();
	}

	void OnEnable() {
		StartCoroutine(Delay_Scale());
	}


	void Update () {

		if(Scaling) {
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1.2f, 1.2f, 1.2f), 0.05f);
		} else {
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1f, 1f, 1f), 0.05f);
		}

	}

	public void Scale_Ani_Start() {
		if(Start_Stop) {
			Start_Stop = false;
			StartCoroutine(Delay_Scale());
		}
	}

	public void Scale_Ani_Stop() {
		Start_Stop = true;
		// Stops the running Delay_Scale chain, the only coroutines this script starts.
		StopAllCoroutines();
		Scaling = false;
	}

	IEnumerator Delay_Scale() {

		Scaling = true;
		yield return new WaitForSeconds(0.4f);
		Scaling = false;
		yield return new WaitForSeconds(0.4f);
		// Starting a fresh coroutine keeps the pulse going until StopAllCoroutines runs or the
		// object is disabled.
		StartCoroutine(Delay_Scale());

	}

}
