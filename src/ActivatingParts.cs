using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// It takes the index and activates the car parts (in sequence).
/// </summary>
public class ActivatingParts : MonoBehaviour
{
    public int taskNo;                                                        //Task to acomplish each with new part.
    public int[] machineNo;                                                   //Index of each machine
    public Material[] highlightMaterials;                                     //Material highlighting object.
    public Material[] objectOrignalMaterials;                                 //Hold object's original materials.
    public Material highlightMat;                                             //Reference of highlight material.

    private GameObject character;                                             //Reference of Character Model
    public GameObject currentPart;                                            //Last Added Part
    public BuildVehicles buildVehicles;

    MeshRenderer partRenderer;

    public SoundManager sound_manager;

    private void OnEnable()
    {
        GameManager.instance.activatingParts = this;
        highlightMat = Resources.Load<Material>("Materials/Highlight");
        character = Resources.Load<GameObject>("Characters/Mechanic3");
        // Sibling index is compared with the level number: parts beyond the current level start
        // their task sequence, earlier ones are simply shown whole.
        if (transform.GetSiblingIndex() > LevelSelection.leveNum)
        {
            updateTask();
        }
        else
        {
            activatingPreviousParts();
        }
        sound_manager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
    }
    // play sound and unhighlighting.
    public void playSoundAndUnhighlight()
    {
        sound_manager.playSound(8);
        partRenderer.materials = objectOrignalMaterials;
    }

    // Activating the current part showing it that needs to be added.
    public void updateTask()
    {
        // taskNo past the last child means every part of this group is fitted, so the level is
        // reported complete instead of indexing a missing child.
        if (taskNo >= transform.childCount)
        {
            Debug.Log("Level Complete");
            GameManager.instance.levelComplete();
            return;
        }
        transform.GetChild(taskNo).gameObject.SetActive(true);                                                         // activating current part    
        currentPart = transform.GetChild(taskNo).gameObject;                                                           // Store the current part.
        if (transform.GetChild(taskNo).GetComponent<MeshRenderer>())
        {
            // Renderer is kept in partRenderer so playSoundAndUnhighlight() can later restore the
            // original materials on this same part.
            partRenderer = transform.GetChild(taskNo).GetComponent<MeshRenderer>();
            // Originals must be saved before the highlight array replaces them, or they could not
            // be restored.
            getOrignalMaterial(partRenderer);                                                                          // store the original material
            // One highlight slot per submaterial, e.g. a renderer with 3 materials gets 3 copies
            // of highlightMat.
            highlightMaterials = new Material[partRenderer.materials.Length];
            setHighlightMat();
            partRenderer.materials = highlightMaterials;
        }
        if (currentPart.GetComponent<WantCharacter>().IsCharacter())
        {
            // Spawn point sits 3.3 units left of the machine on even tasks and right on odd ones,
            // 13 units back in z.
            Vector3 pos = new Vector3(GameManager.instance.machines[machineNo[taskNo]].transform.position.x + (taskNo % 2 == 0 ? -3.3f : 3.3f), GameManager.instance.machines[machineNo[taskNo]].transform.position.y, GameManager.instance.machines[machineNo[taskNo]].transform.position.z - 13);
            // Walk target is the machine's second child, pulled 1 unit toward the camera in z.
            character.GetComponent<Character>().destination = new Vector3(GameManager.instance.machines[machineNo[taskNo]].transform.GetChild(1).position.x, GameManager.instance.machines[machineNo[taskNo]].transform.GetChild(1).position.y, GameManager.instance.machines[machineNo[taskNo]].transform.GetChild(1).position.z - 1);
            // These fields are set on the loaded prefab before Instantiate, so the spawned copy
            // starts with them.
            character.GetComponent<Character>().partsNo = transform.GetSiblingIndex();
            character.GetComponent<Character>().elementNo = taskNo;
            character.GetComponent<Character>().activatingParts = this;
            // Only one mechanic may exist; the previous one is removed before spawning the next.
            if (GameObject.FindWithTag("Mechanic"))
            {
                GameObject.Destroy(GameObject.FindWithTag("Mechanic"));
            }
            GameObject mechanic = Instantiate(character, pos, Quaternion.LookRotation(-1 * GameManager.instance.machines[1].transform.position));
            // Camera follows the walking mechanic until Character hands it back on arrival.
            Camera.main.GetComponent<VehicleCameraController>().target = mechanic.transform;
        }
        else
        {
            activateMachine(currentPart);
        }
    }

    // Get the original materials.
    void getOrignalMaterial(MeshRenderer mrenderer)
    {
        objectOrignalMaterials = mrenderer.materials;
    }

    // Set the original materials once the task is complete.
    public void setOrignalMaterials(MeshRenderer mrenderer)
    {
        mrenderer.materials = objectOrignalMaterials;
    }

    //To add unlimited materials in the array.
    void setHighlightMat()
    {
        // Every slot gets the same highlight material whatever the submaterial count.
        for (int i = 0; i < (highlightMaterials.Length); i++)
        {
            highlightMaterials[i] = highlightMat;
        }
    }

    //Calls by Buttons
    public void activateMachine()
    {
        // machineNo must have an entry for every taskNo used, or this indexing throws.
        GameManager.instance.activatingMachine(machineNo[taskNo]);
    }

    public void activateMachine(GameObject obj)
    {
        if (GameManager.instance.machines[machineNo[taskNo]].GetComponent<MachineMovement>())
        {
            MachineMovement machine = GameManager.instance.machines[machineNo[taskNo]].GetComponent<MachineMovement>();
            if (machine.machineType == MachineType.Attachment)
            {
                // Array is sized taskNo + 1 so the part lands at index taskNo; earlier slots stay
                // null.
                machine.attachPart = new GameObject[taskNo + 1];
                machine.isPicked = false;
                machine.attachPart[taskNo] = obj;
                machine.activatingParts = this;
            }
            else if (machine.machineType == MachineType.Welding)
            {
                // Task 1 goes to the first weld slot, every other task to the second.
                if (taskNo == 1)
                {
                    machine.weldOne = currentPart;
                }
                else
                {
                    machine.weldTwo = currentPart;
                }
                machine.activatingParts = this;
            }
        }
        // Machine starts whether or not it carries a MachineMovement.
        GameManager.instance.activatingMachine(machineNo[taskNo]);
    }

    //If player want to see length of the vehicle at a current task then it activates the previous tasks.
    private void activatingPreviousParts()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }
}
