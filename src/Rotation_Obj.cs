/*
 * Spins the object 0.2 degrees about Y each frame, so its speed follows the frame rate.
 */
using UnityEngine;

public class Rotation_Obj : MonoBehaviour {

	
	void Start () 
	{
		
	}

    void Update()
    {
        transform.Rotate(0, 0.2f, 0);
    }

}
