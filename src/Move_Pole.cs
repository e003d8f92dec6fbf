/*
 * Moves an object up and down on its local Y axis without end. Every three seconds a coroutine
 * flips Move, and Update eases the object toward either its starting height or an offset height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Move_Pole : MonoBehaviour
{
    float st, end;

    public float value;

    public bool up;


    bool Move = true;

    public bool down = true;

    void Start()
    {
        st = gameObject.transform.localPosition.y;

        // With down set, a start of 5 and a value of 2 give an end of 3; if neither flag is set,
        // end stays 0.
        if (down)
        {
            end = gameObject.transform.localPosition.y - value;
        }
        else if (up)
        {
            end = gameObject.transform.localPosition.y + value;
        }

        StartCoroutine(Delay_Move());
    }

    void Update()
    {
        if (Move)
        {
            // Each frame closes 0.9% of the remaining gap, so the motion slows near the target and
            // its speed depends on frame rate.
            gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, new Vector3(gameObject.transform.localPosition.x, st, gameObject.transform.localPosition.z), 0.009f);
        }
        else
        {
            gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, new Vector3(gameObject.transform.localPosition.x, end, gameObject.transform.localPosition.z), 0.009f);
        }
    }

    IEnumerator Delay_Move()
    {
        yield return new WaitForSeconds(3);

        Move = false;

        yield return new WaitForSeconds(3);

        Move = true;

        StartCoroutine(Delay_Move());
    }
}
