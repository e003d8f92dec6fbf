/*
 * Acts as a checkpoint. Any object entering the trigger moves the object named CAR_RESET_POS to
 * this checkpoint's position and rotation.
 */
using UnityEngine;

public class RESET_LAST_POINT : MonoBehaviour
{

    public bool Col_Enter;
    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        Col_Enter = true;

        GameObject go = GameObject.Find("CAR_RESET_POS");

        if (go)
        {
            go.transform.position = gameObject.transform.position;
            go.transform.rotation = gameObject.transform.rotation;
        }
    }
}
