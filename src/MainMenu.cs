/*
 * Main menu whose child objects are its panels. On enable it collects them and shows only the
 * first. btnEvents is called with a button's name and then loads the next scene, switches panels,
 * opens a store page or quits; afterward it plays the click sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    GameObject[] panels;
    SoundManager sound_manager;
    private void OnEnable()
    {
        getPanels();
        EnablePanels(0);
    }

    void getPanels()
    {
        // Panel order is child order: Settings shows index 1, ExitMain index 2 and Home index 0.
        panels = new GameObject[transform.childCount];
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i] = transform.GetChild(i).gameObject;
        }
    }

    void EnablePanels(int val)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(i == val);
        }
        // The sound manager is found here because EnablePanels runs on enable, before any button
        // press needs it.
        sound_manager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
    }

    public void btnEvents(string name)
    {
        switch (name)
        {
            case "Play":
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                break;
            case "Settings":
                EnablePanels(1);
                break;
            case "RateUs":
                Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.sports.car.builder.mechanic.simulator");
                break;
            case "ExitMain":
                EnablePanels(2);
                break;
            case "Home":
                EnablePanels(0);
                break;
            case "MoreApps":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
                break;
            case "Quit":
                Application.Quit();
                break;
            default:
                break;
        }
        // Unknown names do nothing in the switch but still play the click sound.
        sound_manager.ButtonClickSound();
    }

}
