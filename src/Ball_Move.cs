using UnityEngine;

public class Ball_Move : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	// 공의 특성 상 콜리전 충돌시 ...
	void OnCollisionEnter(Collision collision) {

		// The body stays kinematic until first collision, then physics takes over.
		GetComponent<Rigidbody>().isKinematic=false;

	}

}
