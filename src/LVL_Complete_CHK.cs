/*
 * Marks a level complete once each of the four wheels, tagged FL_WHEEL, FR_WHEEL, RL_WHEEL and
 * RR_WHEEL, has entered this trigger, by setting PlayArea.CHK_LEVEL_Complete to 1. The flags are
 * only ever set, so the wheels need not be inside at the same moment.
 */
using UnityEngine;

public class LVL_Complete_CHK : MonoBehaviour {

    bool FL,FR,RL,RR;
    void Start () 
	{
        FL = false;
        FR = false;
        RL = false;
        RR = false;
    }

    void Update()
    {
        if(FL && FR && RL && RR)
        {
            // Clearing RR stops the flag from being set again every frame; it fires again only if
            // the RR wheel re-enters.
            RR = false;

            PlayArea.CHK_LEVEL_Complete = 1;
            Debug.Log("Level... Completed....");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("FL_WHEEL"))
        {
            Debug.Log("Trigger_Enter_1");
            FL = true;
        }
        if (other.gameObject.CompareTag("FR_WHEEL"))
        {
            Debug.Log("Trigger_Enter_2");
            FR = true;
        }
        if (other.gameObject.CompareTag("RL_WHEEL"))
        {
            Debug.Log("Trigger_Enter_3");
            RL = true;
        }
        if (other.gameObject.CompareTag("RR_WHEEL"))
        {
            Debug.Log("Trigger_Enter_4");
            RR = true;
        }
    }
}
