/*
 * Squashes the object's height toward 0.8 after On_Down and eases it back to 1 after On_UP,
 * closing 5% of the gap each frame.
 */
using UnityEngine;

// 텍스트나 버튼의 시야 끄떘거림을 설정 할 수 있음..
public class Button_Effect : MonoBehaviour {

	private bool Scaling;

	void Start () {
	}

	void Update () {

		if(Scaling) {
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1, 0.8f, 1), 0.05f);
		} else {
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1, 1, 1), 0.05f);
		}

	}

	public void On_Down() {
		Scaling = true;
	}

	public void On_UP() {
		Scaling = false;
	}



}
