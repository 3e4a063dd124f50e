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
    public static void Start(int scene, int level = 0, int vehicle = 0)
    {
        Host.Reset();
        Scenes.Register();
        PluginsInitialization.isPluginInitialized = PluginsInitialization.isRewarded = PluginsInitialization.isConsent = false;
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
}
