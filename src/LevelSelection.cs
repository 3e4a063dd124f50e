/*
 * Runs the level-select screen. Awake loads the selected vehicle's saved level into the static
 * leveNum and subscribes to rewarded-ad completion. Each completion unlocks one more level and
 * redraws every Levels entry. Back returns to the previous scene.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelSelection : MonoBehaviour {
    public GameObject content;
    public ScrollRect scrollRect;
    public float[] levelPos;
    public static int leveNum;

    private void Awake()
    {

        // For example, vehicle 2 reads the key "VehicleNumber2Level", which gives 0 when unset.
        leveNum = PlayerPrefs.GetInt("VehicleNumber" + VehicleSelection.currentVehicle + "Level");

        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.LoadRewarded(2);
        }
        ConsoliAds.onRewardedVideoAdCompletedEvent += Instance_OnCompleteRewardedVideo;

    }

    private void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= Instance_OnCompleteRewardedVideo;
    }

    void Instance_OnCompleteRewardedVideo()
    { 
        // RewardedVideoShow clears isRewarded and this handler sets it, so each ad unlocks one
        // level only.
        if (PluginsInitialization.isRewarded == false)
        {
            PluginsInitialization.isRewarded = true;
            PlayerPrefs.SetInt("VehicleNumber" + VehicleSelection.currentVehicle + "Level", PlayerPrefs.GetInt("VehicleNumber" + VehicleSelection.currentVehicle + "Level") + 1);
            leveNum = PlayerPrefs.GetInt("VehicleNumber" + VehicleSelection.currentVehicle + "Level");

            Levels[] leves = FindObjectsOfType<Levels>();
            foreach (Levels item in leves)
            {
                item.updateUI();
            }
        }
    }

    public static void RewardedVideoShow()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.ShowRewardedVideo(2);
            PluginsInitialization.isRewarded = false;
        }
    }

    public void Back()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

}
