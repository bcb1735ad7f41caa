/*
 * Trigger that switches player control: a player in FlyMode gets control back, and any other state
 * stops the roll loop and loses control.
 */
using UnityEngine;

public class FlyModeP : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            if (other.GetComponent<Player>().curStateType == Player.StateEnum.FlyMode)
            {
                other.GetComponent<Player>().IsDisControl = false;
            }
            else
            {
                other.GetComponent<Player>().SetRollLoopState(false);
                other.GetComponent<Player>().IsDisControl = true;
            }

           
        }
    }
}
