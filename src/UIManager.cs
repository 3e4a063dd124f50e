using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gameplay HUD: one panel at a time (0 HUD, 2 level complete, 4 all vehicles built, 6 time up),
/// the level timer and the machine, belt and car controls.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    public GameObject[] panels;
    public Text timerText;
    public GameObject machineJoyStick, conveyerBeltControls, carControls;

    void Awake()
    {
        // The first instance wins; any later copy destroys its own GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            GameObject.Destroy(gameObject);
        }
    }

    public void activatingPanels(int n)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(i == n);
        }
    }

    // Shows the remaining seconds as mm:ss, e.g. 125 as 02:05; the extra tick below 0 shows 00:00.
    public void setGamePlayTimer(float s)
    {
        int seconds = Mathf.Max(0, (int)s);
        timerText.text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }

    public void activatingMachineJoyStick(bool val)
    {
        machineJoyStick.SetActive(val);
    }

    public void activatingConveyerBeltControls(bool val)
    {
        conveyerBeltControls.SetActive(val);
    }

    public void activatingCarControls(bool val)
    {
        carControls.SetActive(val);
    }
}
