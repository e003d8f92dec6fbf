/*
 * Each frame while lookat is true, turns this object to face the active object tagged CheckPoint,
 * or the one tagged ParkPlace when no checkpoint is active.
 */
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
            GameObject CheckPoint_Obj = GameObject.FindGameObjectWithTag("CheckPoint");

            GameObject ParkPlace_Obj = GameObject.FindGameObjectWithTag("ParkPlace");

            // A CheckPoint wins over a ParkPlace; with neither found, the rotation stays as it
            // was.
            if (CheckPoint_Obj)
            {
                transform.LookAt(CheckPoint_Obj.transform);
            }

            else if (ParkPlace_Obj)
            {
                transform.LookAt(ParkPlace_Obj.transform);
            }
            else
            {
                return;
            }
		}

	}
}
