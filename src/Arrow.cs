using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; 

public class Arrow : MonoBehaviour {

	public bool lookat = true;

	// Use this for initialization
	void Start () {

	}


	// Update is called once per frame
	void Update () {
		
		if (lookat)
        {
            // Checkpoints take priority; the parking spot is only targeted once no active object
            // tagged CheckPoint remains.
            GameObject mGameObject = GameObject.FindGameObjectWithTag("CheckPoint");

            GameObject mGameObject2 = GameObject.FindGameObjectWithTag("ParkPlace");

            if (mGameObject)
            {
                transform.LookAt(mGameObject.transform);
            }

            else if (mGameObject2)
            {
                transform.LookAt(mGameObject2.transform);
            }
            else
            {
                // With neither target present the arrow keeps its last facing.
                return;
            }
		}

	}
}
