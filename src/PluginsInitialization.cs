using UnityEngine;

/// <summary>
/// Consent scene: marks the plugins initialized once the consent screen is answered, in this run
/// or an earlier one, and logs the game's design events.
/// </summary>
public class PluginsInitialization : MonoBehaviour
{
    public static bool isPluginInitialized, isRewarded, isConsent;

    void Update()
    {
        // UserConsent sets isConsent on Ok or No; a stored consent skips the screen.
        if (!isPluginInitialized && (isConsent || PlayerPrefs.GetInt("UserConsent") == 1))
        {
            isPluginInitialized = true;
            Debug.Log("Plugins initialized");
        }
    }

    public static void designAnalytics(string e)
    {
        Debug.Log("Design event: " + e);
    }
}
