/*
 * Acts as a hazard. Any object tagged BALL that collides with it or enters it is destroyed, and
 * anything else sets PlayArea.CHK_GameOver to 1.
 */
using UnityEngine;

public class Over_Collision : MonoBehaviour {

	
	void Start () 
	{
		
	}

	void Update () 
	{
		
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("BALL"))
        {
            Destroy(collision.gameObject);
        }
        else
        {
            PlayArea.CHK_GameOver = 1;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("BALL"))
        {
            Destroy(other.gameObject);
        }
        else
        {
            PlayArea.CHK_GameOver = 1;
        }
    }
}
