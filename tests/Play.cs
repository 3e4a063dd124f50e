using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene of the example as the player would reach it and acts as the player does.
/// </summary>
static class Play
{
    /// <summary>Loads the scene; plugins: the consent was given, so ads are initialized.</summary>
    public static void Start(int scene, int level = 0, int vehicle = 0, bool plugins = false)
    {
        Host.Reset();
        Scenes.Register();
        PluginsInitialization.isPluginInitialized = plugins;
        PluginsInitialization.isRewarded = PluginsInitialization.isConsent = false;
        if (plugins)
        {
            ConsoliAds.Instance.initialize(true);
        }
        PlayerVhiclesMute.isMute = false;
        LevelSelection.leveNum = level;
        VehicleSelection.currentVehicle = vehicle;
        foreach (string axis in new[] { "Horizontal", "Vertical", "Mouse X", "Mouse Y", "Mouse ScrollWheel" })
        {
            CrossPlatformInputManager.SetAxis(axis, 0);
        }
        SceneManager.LoadScene(scene);
        Host.Frame(1f / 60);
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static void Click(string name) => Find(name).GetComponent<Button>().onClick.Invoke();
    public static int Scene => SceneManager.GetActiveScene().buildIndex;

    // Holds the belt slider at v until the belt stops at a stop (or 20 seconds pass).
    public static void BeltToStop(float v)
    {
        Find("BeltSlider").GetComponent<Slider>().value = v;
        for (int i = 0; i < 1200 && GameManager.instance.conveyerBelt.enabled; i++)
        {
            Host.Frame(1f / 60);
        }
    }

    // Runs until the mechanic has handed his part to the machine.
    public static void MechanicArrives()
    {
        for (int i = 0; i < 1200 && GameObject.FindWithTag("Mechanic").GetComponent<Character>().enabled; i++)
        {
            Host.Frame(1f / 60);
        }
    }

    // Steers an arm with the joystick while it shows until its grip is within tolerance of the
    // target, or the machine is done.
    public static void Steer(MachineMovement machine, Vector3 target, float tolerance)
    {
        Transform arm = machine.transform.GetChild(0).GetChild(0);
        for (int i = 0; i < 3000 && machine.enabled && Find("Joystick") != null && Vector3.Distance(machine.Parent.transform.position, target) > tolerance; i++)
        {
            Vector3 d = target - arm.position;
            float reach = Vector3.Distance(machine.Parent.transform.position, arm.position);
            float yaw = Mathf.Repeat(Mathf.Atan2(-d.z, d.x) * Mathf.Rad2Deg - arm.parent.localEulerAngles.y + 180, 360) - 180;
            float tilt = (float)System.Math.Asin(Mathf.Clamp(d.y / reach, -1, 1)) * Mathf.Rad2Deg - Tilt(arm);
            CrossPlatformInputManager.SetAxis("Horizontal", Mathf.Clamp(yaw / 2, -1, 1));
            CrossPlatformInputManager.SetAxis("Vertical", -Mathf.Clamp(tilt / 2, -1, 1));
            Host.Frame(1f / 60);
        }
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
    }

    // The arm's tilt about z, -180 to 180.
    public static float Tilt(Transform arm) => arm.localEulerAngles.z > 180 ? arm.localEulerAngles.z - 360 : arm.localEulerAngles.z;
}
