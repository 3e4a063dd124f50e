/*
 * Drives one machine arm from the cross-platform joystick. Horizontal input spins the base,
 * vertical input tilts the arm within limits, and the movement sound follows whether any input is
 * present. machineType then selects a task. Attachment and Water pick up a part when the arm comes
 * near it and drop it at a target. Welding fills a bar while the weld button is held near each of
 * two weld points. Finished steps advance the shared ActivatingParts counter, and finished
 * Attachment or Water tasks disable the script, whose OnDisable hides the joystick.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
public class MachineMovement : MonoBehaviour {
    public SoundManager sound_manager;

    public MachineType machineType;
    public float speed = 20;
    public float minRotation = -10;
    public float maxRotation = 10;
    [Range(-1f,1f)]
    public float baseRotValue;
    [Range(-1f, 1f)]
    public float verticalValue;
    public GameObject _base;
    public GameObject arm;

    public GameObject[] attachPart;
    public GameObject Parent;
    public bool isPicked;
    public bool isAttached;

    public ActivatingParts activatingParts;

    public int weldCount;
    public GameObject weldOne, weldTwo, weldImage;
    public Image weldImageFiller;
    public GameObject btnWeld;

    public bool isWeldOne, isWeldTwo;
    public float weldTimer;
    public GameObject flare;

    private void OnEnable()
    {
        isPicked = false;
        #region initializing vars for welding task
        isWeldOne = false;
        isWeldTwo = false;
        // Only types other than Attachment, Dry and Paint touch these objects. Welding hides its
        // flare, and any other such type except Water hides both weld points.
        if (machineType != MachineType.Attachment
            && machineType != MachineType.Dry
            && machineType != MachineType.Paint)
        {
            if (machineType == MachineType.Welding)
            {
                flare.SetActive(false);
            }
            else if (machineType != MachineType.Water)
            {
                weldOne.SetActive(false);
                weldTwo.SetActive(false);
            }

        }
        #endregion

        UIManager.instance.activatingMachineJoyStick(true);
        sound_manager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();

    }
    
    private void OnDisable()
    {
        // Stops sound 3, the movement sound that Update starts.
        sound_manager.StopSound(3);
        UIManager.instance.activatingMachineJoyStick(false);
    }
    void Start () {
        // Assumes the base is the first child and the arm is the base's first child.
        _base = transform.GetChild(0).gameObject;
        arm = transform.GetChild(0).GetChild(0).gameObject;
	}

    private void Update()
    {


        baseRotValue = CrossPlatformInputManager.GetAxis("Horizontal");
        // Vertical input is negated, so pushing up turns the arm's Z angle the opposite way.
        verticalValue = -1 * CrossPlatformInputManager.GetAxis("Vertical");
        if(baseRotValue == 0 && verticalValue == 0)
        {
            sound_manager.StopSound(3);
        }
        else
        {
            sound_manager.playSound(3);
        }
        
        _base.transform.Rotate(Vector3.up, (speed * Time.deltaTime) * baseRotValue);

        // localEulerAngles reports 0 to 360, so values above 180 are shifted negative; for example
        // 355 becomes -5. A step that would leave minRotation..maxRotation is dropped whole, so
        // the arm can stop short of the limit.
        float z = arm.transform.localEulerAngles.z + verticalValue * speed * Time.deltaTime;
        z = z > 180 ? z - 360 : z;
        if (z >= minRotation && z <= maxRotation)
        {
            arm.transform.localEulerAngles = new Vector3(arm.transform.localEulerAngles.x, arm.transform.localEulerAngles.y, z);
        }

        if (machineType == MachineType.Attachment) //Attaching Bumber
        {
            // With both flags false the machine is waiting to pick up; with both true it is
            // carrying.
            if (isAttached == false)
            {
                if(isPicked == false)
                {
                    // The current task's part is picked up when it is within 0.3 units of Parent,
                    // and it is moved under Parent so it follows the arm.
                    if(Vector3.Distance(attachPart[activatingParts.taskNo].transform.position, Parent.transform.position ) < 0.3f)
                    {
                        attachPart[activatingParts.taskNo].transform.parent = null;
                        attachPart[activatingParts.taskNo].transform.parent = Parent.transform;
                        if (attachPart[activatingParts.taskNo].transform.childCount > 0)
                        {
                            attachPart[activatingParts.taskNo].transform.GetChild(0).gameObject.SetActive(false);
                        }
                        isPicked = true;
                        isAttached = true;
                    }
                }
            }
            else
            {
                if(isPicked == true)
                {
                    // Dropping needs Parent within 0.5 units of currentPart. The carried part is
                    // then destroyed as Parent's first child, not placed.
                    if(Vector3.Distance(Parent.transform.position, activatingParts.currentPart.transform.position) < 0.5f)
                    {
                        // For a CarFrame part, every CarFrameMats gets its original materials
                        // back.
                        if (attachPart[activatingParts.taskNo].CompareTag("CarFrame"))
                        {
                            foreach (CarFrameMats mats in FindObjectsOfType<CarFrameMats>())
                            {
                                mats.setOriginalMaterials();
                            }
                        }
                        activatingParts.taskNo++;
                        activatingParts.playSoundAndUnhighlight();
                        activatingParts.updateTask();
                        GameObject.Destroy(Parent.transform.GetChild(0).gameObject);
                        setZeroRotation();
                        // isPicked stays true here; OnEnable clears it the next time this machine
                        // is chosen.
                        isAttached = false;
                        sound_manager.StopSound(3);
                        this.enabled = false;
                    }
                }
            }
        }

        else if(machineType == MachineType.Water)
        {
            if(isAttached == false)
            {
                if(isPicked == false)
                {
                    if(Vector3.Distance(attachPart[0].transform.position, Parent.transform.position ) < 0.3f)
                    {
                        attachPart[0].transform.parent = null;
                        attachPart[0].transform.parent = Parent.transform;
                        isPicked = true;
                        isAttached = true;
                    }
                }
            }
            else
            {
                // The drop is checked only after ActivatingWaterTask reports the wash is done;
                // until then the part stays on the arm.
                if (ActivatingWaterTask.isWashed == true)
                {
                    if(isPicked == true)
                    {
                        if (Vector3.Distance(Parent.transform.position, attachPart[1].transform.position) < 0.3f)
                        {
                            attachPart[0].transform.parent = null;
                            // The washed part goes back under the belt child that matches the
                            // selected vehicle, at a fixed local height.
                            attachPart[0].transform.parent = GameObject.FindWithTag("ConveyerBelt").transform.GetChild(VehicleSelection.currentVehicle).transform;
                            attachPart[0].transform.localPosition = new Vector3(0, 1.33f, 0);
                            FindObjectOfType<ActivatingWaterTask>().enableNextStationAndProps();
                            isAttached = false;
                            sound_manager.sound_source[3].mute = true;
                            sound_manager.StopSound(3);
                            this.enabled = false;
                        }
                    }
                    
                }
                
            }
        }

        else if(machineType == MachineType.Welding)
        {
            
            // The weld button and progress image show only while Parent is within 0.2 units of the
            // current point: weldOne before the first weld, weldTwo after it.
            if (weldCount == 0)
            {
                if (Vector3.Distance(Parent.transform.position, weldOne.transform.position) < 0.2f)
                {
                    btnWeld.SetActive(true);
                    weldImage.SetActive(true);
                }
                else
                {
                    btnWeld.SetActive(false);
                    weldImage.SetActive(false);
                }
            }
            else
            {
                if (Vector3.Distance(Parent.transform.position, weldTwo.transform.position) < 0.2f)
                {
                    btnWeld.SetActive(true);
                    weldImage.SetActive(true);
                }
                else
                {
                    btnWeld.SetActive(false);
                    weldImage.SetActive(false);
                }
            }

            if(isWeldOne == true)
            {
                // At 0.1 per second, a weld needs just over 10 seconds of holding. Releasing keeps
                // weldTimer, so progress resumes on the next press.
                weldTimer += 0.1f * Time.deltaTime;
                if(weldTimer > 1)
                {
                    activatingParts.taskNo++;
                    activatingParts.playSoundAndUnhighlight();
                    activatingParts.updateTask();
                    setZeroRotation();
                    sound_manager.playSound(8);
                    weldTimer = 1;
                    weldCount++;
                    // For the second weld, weldTimer and the bar return to 0 and weldOne is
                    // hidden. The earlier assignment of 1 is replaced here.
                    weldTimer = 0;
                    weldImageFiller.fillAmount = 0;
                    weldOne.SetActive(false);
                    isWeldOne = false;
                }
                weldImageFiller.fillAmount = weldTimer;
            }
            if(isWeldTwo == true)
            {
                weldTimer += 0.1f * Time.deltaTime;
                if (weldTimer > 1)
                {
                    // The second weld leaves weldTimer and the bar at 1, and weldCount at 2.
                    weldTimer = 1;
                    activatingParts.taskNo++;
                    activatingParts.playSoundAndUnhighlight();
                    activatingParts.updateTask();
                    setZeroRotation();
                    isWeldTwo = false;
                    weldCount++;
                    sound_manager.playSound(8);
                }
                weldImageFiller.fillAmount = weldTimer;
            }
        }
    }

    public void setZeroRotation()
    {
        // Zeroes world rotations, not local ones.
        _base.transform.rotation = Quaternion.Euler(Vector3.zero);
        arm.transform.rotation = Quaternion.Euler(Vector3.zero);
    }
    #region weldingText
    public void doWelding()
    {
        flare.SetActive(true);
        // With weldCount at 2 or more neither flag is set, so holding only shows the flare and
        // plays the sound.
        if (weldCount == 0)
        {
            isWeldOne = true;
            isWeldTwo = false;
        }
        else if (weldCount == 1)
        {
            isWeldOne = false;
            isWeldTwo = true;
        }
        sound_manager.playSound(4);
    }

    public void PointerUpDoWelding()
    {
        isWeldOne = false;
        isWeldTwo = false;
        flare.SetActive(false);
        sound_manager.StopSound(4);
    }
    #endregion
}
