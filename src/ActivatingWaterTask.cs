using System.Collections;
using UnityEngine;

/// <summary>
/// Create a temp body that move with dripping machine 
/// It enable dripping machine and disable pointer on the conveyer belt so user can't press the conveyer belt.
/// </summary>
public class ActivatingWaterTask : MonoBehaviour
{
    public int machineNo;                                                       // MachineNo
    public GameObject upperBody;                                                // Upper car body
    public WaterDip waterDip;                                                   // Dripping machine that show drip       
    public GameObject tempUpperBody;                                            // Temporary upper body
    public GameObject nextStation;                                              // Holds a station where upper body goes after dripping.
    public static bool isWashed;                                                // At start of the level it is false but when the upper body reached at wash station then it becomes true.

    private void OnEnable()
    {
        // Static flag is reset each time this task starts, so a replay does not inherit a washed
        // state.
        isWashed = false;
        upperBody = GameObject.FindWithTag("UpperBody");
        // Pointer capsule appears one second later, after the body and machine are set up.
        StartCoroutine(Wait(1f));
        //Create a temporary upper body
        tempUpperBody = new GameObject("TempUpperBody");
        tempUpperBody.transform.position = upperBody.transform.position;
        tempUpperBody.transform.rotation = upperBody.transform.rotation;
        waterDip.distObject = upperBody;
        waterDip.enabled = true;
        //Add both bodies to the machine attach part list that make them move with the machine.
        GameManager.instance.machines[machineNo].GetComponent<MachineMovement>().attachPart = new GameObject[2];
        GameManager.instance.machines[machineNo].GetComponent<MachineMovement>().attachPart[0] = upperBody;
        GameManager.instance.machines[machineNo].GetComponent<MachineMovement>().attachPart[1] = tempUpperBody;
        //Activate dripping machine
        GameManager.instance.activatingMachine(machineNo);
        //Deactivate nextstation
        nextStation.SetActive(false);
    }

    IEnumerator Wait(float wait)
    {
        yield return new WaitForSeconds(wait);
        PremitiveCapsule(upperBody);
    }

    //It activate the capsule that is local pointer that give instructions to user.
    void PremitiveCapsule(GameObject obj)
    {
        GameObject capsule;
        capsule = GameObject.CreatePrimitive(PrimitiveType.Capsule);
        // Capsule is parented so it moves with the body it marks.
        capsule.transform.parent = obj.transform;
        capsule.transform.position = obj.transform.position;
        capsule.transform.localScale = new Vector3(0.09615421f, 0.1482557f, 0.1482557f);
        capsule.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Materials/Highlight");
    }

    //It enable the pointer on the conveyer belt that user have option to click on the conveyer belt.
    public void enablePointerOnConveyerBelt()
    {
        // Last child of the body is taken to be the capsule added by PremitiveCapsule, so it must
        // stay the last child.
        upperBody.transform.GetChild(upperBody.transform.childCount - 1).gameObject.SetActive(false);
        PremitiveCapsule(tempUpperBody);
    }

    //It enable next station and conveyer belt machine. 
    public void enableNextStationAndProps()
    {
        // Dipping machine stops before the belt is handed back to the player.
        GameManager.instance.machines[machineNo].GetComponent<MachineMovement>().enabled = false;
        GameObject.FindWithTag("ConveyerBelt").GetComponent<ConveyerBelt>().enabled = true;
        nextStation.SetActive(true);
    }
}
