// Stand-in for the car-physics asset's car controller and dashboard gear button, outside code that
// can't be had here: no physics. speed is what the car reports (the start's `speed` command plays
// that part); a reset puts the car at CAR_RESET_POS and stops it.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float engineTorque, maxspeed, brake, speed;
    public bool canControl;

    public void ResetCar_USER() => ResetCar_NO_LIMIT();

    public void ResetCar_NO_LIMIT()
    {
        GameObject resetPos = GameObject.Find("CAR_RESET_POS");
        if (resetPos)
        {
            transform.position = resetPos.transform.position;
            transform.rotation = resetPos.transform.rotation;
        }
        speed = 0;
    }
}

public class RCC_UIDashboardButton : MonoBehaviour
{
    public int gear;

    public void Default_Gear_On_Reset() => gear = 0;
}
