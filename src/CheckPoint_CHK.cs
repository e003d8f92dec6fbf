using UnityEngine;

/// <summary>
/// Carried by each checkpoint: the player driving into it asks CheckPoint_PLUS to advance.
/// </summary>
public class CheckPoint_CHK : MonoBehaviour {

	// 충돌 감지
	void OnTriggerEnter(Collider other) {

		if(other.gameObject.CompareTag("Player")) {
			CheckPoint_PLUS.Change_POINT = 1;
		}
	}
}
