// Stand-in for the colour picker asset: a receiver object; when enabled it asks the receiver for
// its colour (OnGetColor), and a picked colour is shown and sent to the receiver (OnSetColor).
using UnityEngine;

public class ColorPicker : MonoBehaviour
{
    public GameObject receiver;
    public Color color = Color.white;

    void OnEnable()
    {
        receiver.SendMessage("OnGetColor", this);
    }

    public void NotifyColor(Color c)
    {
        color = c;
    }

    /// <summary>The player's tap on a colour.</summary>
    public void Pick(Color c)
    {
        color = c;
        receiver.SendMessage("OnSetColor", c);
    }
}
