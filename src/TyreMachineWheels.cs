/*
 * After a one-second wait, stores this object in the TyreMachine's machineWheels array at the slot
 * given by indexNo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TyreMachineWheels : MonoBehaviour
{
    public int indexNo;
    private void OnEnable()
    {
       StartCoroutine(Wait(1));
    }

    IEnumerator Wait(float wait)
    {
        yield return new WaitForSeconds(wait);
        FindObjectOfType<TyreMachine>().machineWheels[indexNo] = this.gameObject;
    }
}
