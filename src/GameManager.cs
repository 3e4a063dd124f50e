/*
 * Runs one gameplay scene. On enable it reads the chosen level, then either sets up the final
 * driving level or places the conveyer belt and gathers the machines, and starts a countdown that
 * ticks once a second. Buttons and other scripts call in to switch the active machine, upgrade the
 * vehicle and finish the level. Finishing stops the countdown, swaps the camera scripts and shows
 * results five seconds later. A completed rewarded ad sets the countdown back to 120 seconds.
 * LevelSelection.leveNum and VehicleSelection.currentVehicle, both set in earlier scenes, steer
 * most of the choices.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// The first GameManager to run Awake becomes the shared instance, and any later duplicate
    /// destroys its own GameObject.
    /// </summary>
    public static GameManager instance;
    public int currentTask;
    public BuildVehicles buildVehicles;

    [Header("Conveyer Belt")]
    public ConveyerBelt conveyerBelt;
    public GameObject conveyerBeltPosContainer;
    public GameObject[] conveyerBeltIniPos;

    [Header("Machines")]
    public GameObject machineContainer;
    public GameObject[] machines;
    public GameObject currentMachine;

    [Header("Activating Parts")]
    public ActivatingParts activatingParts;

    [Header("CamTarget")]
    public GameObject CameraTarget;

    [Header("Timer")]
    public float[] levelTimer;
    public float gamePlayTimer;

    [Header("Last Level")]
    public GameObject[] playerCars;
    public Parking parking;

    [Header("Sound Manager")]
    public SoundManager sound_manager;

    [Header("Getting Music Script To Mute On Pause")]
    public mVehicleSound m_vehicleSound;
	
	// Use this for initialization
	void Awake () {
        if(instance == null)
        {
            instance = this;
        }
        else if(instance != this)
        {
            GameObject.Destroy(gameObject);
        }
	}

    private void OnEnable()
    {
        // levelTimer needs an entry for every level index that can be reached, up to 8 inclusive,
        // or this read throws.
        gamePlayTimer = levelTimer[LevelSelection.leveNum];
        currentTask = LevelSelection.leveNum;
        // Level 8 skips the belt and machines. It enables the selected drivable car and keeps
        // parking off.
        if (LevelSelection.leveNum == 8)
        {
            lastLevel();
            activatingParking(false);
        }
        else
        {
            setConveyerBelt();
            setMachines();
        }
        
        sound_manager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.LoadRewarded(3);
        }
        // The unsubscribe in OnDestroy pairs with this, so a destroyed manager is not called back
        // by the ad event.
        ConsoliAds.onRewardedVideoAdCompletedEvent += Instance_OnCompleteRewardedVideo;
        // With a zero delay the first tick runs at once, so the shown time drops by one
        // immediately.
        InvokeRepeating("checkTimer", 0.0f, 1.0f);
    }

    private void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= Instance_OnCompleteRewardedVideo;
    }

    void Instance_OnCompleteRewardedVideo()
    {
        // showRewardedVideo clears isRewarded and this sets it, so one watched ad grants the extra
        // time once.
        if (PluginsInitialization.isRewarded == false)
        {
            UIManager.instance.activatingPanels(0);
            gamePlayTimer = 120;
            // Restarting the repeat leaves a single tick schedule, whether or not the countdown
            // had already stopped.
            instance.CancelInvoke("checkTimer");
            instance.InvokeRepeating("checkTimer", 0.0f, 1.0f);
            PluginsInitialization.isRewarded = true;
        }
    }
    public void showRewardedVideo()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            PluginsInitialization.isRewarded = false;
            ConsoliAds.Instance.ShowRewardedVideo(3);
        }
    }

    public void activateConveyerBelt(bool val)
    {
        conveyerBelt.enabled = val;
    }

    void setConveyerBelt()
    {
        // Stop markers are the container's children in order. The belt starts on the marker just
        // before the level's stop number, and only the marker at the stop number stays active.
        conveyerBeltIniPos = new GameObject[conveyerBeltPosContainer.transform.childCount];
        for (int i = 0; i < conveyerBeltIniPos.Length; i++)
        {
            conveyerBeltIniPos[i] = conveyerBeltPosContainer.transform.GetChild(i).gameObject;
        }
        conveyerBelt.gameObject.transform.position = conveyerBeltIniPos[getStopNo(LevelSelection.leveNum) - 1].transform.position;
        activatingNextStop(getStopNo(LevelSelection.leveNum));
    }

    /// <summary>
    /// Maps a level to a marker index and skips some numbers: level 3 gives 4, level 4 gives 6 and
    /// level 5 gives 8.
    /// </summary>
    int getStopNo(int levelNumber)
    {
        if (levelNumber == 4)
        {
            return levelNumber + 2;
        }
        else if (levelNumber > 4)
        {
            return levelNumber + 3;
        }
        else
        {
            return levelNumber + 1;
        }
    }

    /// <summary>
    /// Leaves exactly one marker active, the one at index val. A val outside the array turns them
    /// all off.
    /// </summary>
    void activatingNextStop(int val)
    {
        for (int i = 0; i < conveyerBeltIniPos.Length; i++)
        {
            conveyerBeltIniPos[i].SetActive(i == val);
        }
    }

    void setMachines()
    {
        machines = new GameObject[machineContainer.transform.childCount];
        for (int i = 0; i < machines.Length; i++)
        {
            machines[i] = machineContainer.transform.GetChild(i).gameObject;
        }
    }

    public void activatingMachine(int val)
    {
        for (int i = 0; i < machines.Length; i++)
        {
            // The others go off first, so that an OnDisable cannot hide what the chosen one shows.
            if (i != val && machines[i].GetComponent<MachineMovement>())
            {
                machines[i].GetComponent<MachineMovement>().enabled = false;
            }
        }
        // The chosen index gets its MachineMovement enabled if it has one, otherwise its
        // TyreMachine. With neither, currentMachine keeps its old value.
        for (int i = 0; i < machines.Length; i++)
        {
            if (i == val)
            {
                if (machines[i].GetComponent<MachineMovement>())
                {
                    machines[i].GetComponent<MachineMovement>().enabled = true;
                    currentMachine = machines[i].gameObject;
                }
                else if (machines[i].GetComponent<TyreMachine>())
                {
                    machines[i].GetComponent<TyreMachine>().enabled = true;
                    currentMachine = machines[i].gameObject;
                }
            }
        }
    }

    public void upGradeVehicle()
    {
        buildVehicles.updateVehicle(currentTask);
    }

    public void checkTimer()
    {
        // The timeout panel appears on the first tick that finds the timer below zero, and the
        // timer is then clamped to 0. For example, starting from 1, the ticks show 0 and then -1
        // before the panel.
        if (gamePlayTimer < 0)
        {
            CancelInvoke("checkTimer");
            gamePlayTimer = 0;
            UIManager.instance.activatingPanels(6);
        }
        else
        {
            gamePlayTimer--;
            UIManager.instance.setGamePlayTimer(gamePlayTimer);
        }
    }

    public void levelComplete()
    {
        CancelInvoke("checkTimer");
        // Camera control passes from the follow script to the rotating one while the results wait
        // five seconds.
        Camera.main.GetComponent<VehicleCameraController>().enabled = false;
        Camera.main.GetComponent<CamRotating>().enabled = true;
        Invoke("showResults", 5.0f);
    }

    void showResults()
    {
        // Below level 8, the vehicle's saved level advances only when the finished level equals
        // it, so replaying an earlier level unlocks nothing. Vehicles from index 4 up skip the
        // save.
        if (LevelSelection.leveNum < 8)
        {


            UIManager.instance.activatingPanels(2);
            if (VehicleSelection.currentVehicle < 4)
            {
                if (LevelSelection.leveNum == PlayerPrefs.GetInt("VehicleNumber" + VehicleSelection.currentVehicle + "Level"))
                {
                    PlayerPrefs.SetInt("VehicleNumber" + VehicleSelection.currentVehicle + "Level", PlayerPrefs.GetInt("VehicleNumber" + VehicleSelection.currentVehicle + "Level") + 1);
                }
            }
        }
        else
        {
            // Finishing level 8 with vehicle 0, 1 or 2 raises the unlocked-vehicle count. Other
            // vehicles get panel 4 instead.
            if(VehicleSelection.currentVehicle < 3)
            {
                PlayerPrefs.SetInt("Vehicles", PlayerPrefs.GetInt("Vehicles") + 1);
                UIManager.instance.activatingPanels(2);
            }
            else
            {
                UIManager.instance.activatingPanels(4);
            }
        }
    }

    void lastLevel()
    {
        // Only the car whose index equals the selected vehicle is enabled and followed. If none
        // matches, no car and no controls are enabled.
        for (int i = 0; i < playerCars.Length; i++)
        {
            if (VehicleSelection.currentVehicle == i)
            {
                Camera.main.GetComponent<VehicleCameraController>().target = playerCars[i].transform;
                Camera.main.GetComponent<VehicleCameraController>().mode = VehicleCameraController.Mode.SmoothFollow;
                playerCars[i].SetActive(true);
                UIManager.instance.activatingCarControls(true);
            }
        }
    }

    public void deactiveAllPhyscisCars()
    {
        for (int i = 0; i < playerCars.Length; i++)
        {
            playerCars[i].SetActive(false);
        }
    }

    public void activatingParking(bool val)
    {
        parking.enabled = val;
    }

    public void disableVehicleAudio(bool val)
    {
        // Nothing happens when no vehicle sound script is assigned.
        if (m_vehicleSound)
        {
            m_vehicleSound.isMute(val);
        }
        
    }

}
