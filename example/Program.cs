/*
 * Reads one command a line, echoes it with "> ", looks up its target, applies it and then runs one
 * frame. The locals scene and taps are captured by the Frames local function, so scene changes and
 * the tap list print only when they differ from what was last printed. Application.quitting ends
 * both the read loop and a run of frames early.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

// Plays Unity's part: registers the scenes as the build list, loads scene 0, runs the frames and
// takes the player's actions from standard input, one a line (see README). PlayerPrefs live in
// PlayerPrefs.txt in the working directory between launches.
PlayerPrefs.KeepIn("PlayerPrefs.txt");
Scenes.Register();
SceneManager.LoadScene(0);
int scene = -1;
string taps = "";
// LoadScene only records a pending index, so this first frame lets scene 0 load and prints its
// number and tap list before any command is read.
Frames(1);
string line;
while (!Application.quitting && (line = Console.ReadLine()) != null)
{
    string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (a.Length == 0 || a[0].StartsWith("#"))
    {
        continue;
    }
    Console.WriteLine("> " + line);
    bool named = a[0] != "wait" && a[0] != "drag";
    // stick always targets Joystick, so it is rejected unless an active Joystick is found; wait
    // and drag need no object at all.
    string name = a[0] == "stick" ? "Joystick" : a.Length > 1 ? a[1] : null;
    GameObject target = named && name != null ? GameObject.Find(name) : null;
    if (named && target == null)
    {
        Console.WriteLine("no active object " + name);
        continue;
    }
    switch (a[0])
    {
        case "wait":
            // Seconds become frames at 60 a second: 0.5 runs 30 frames, and 0.01 gives 0.6, which
            // rounds to 1.
            Frames((int)Math.Round(F(a[1]) * 60));
            break;
        case "click":
            target.GetComponent<Button>().onClick.Invoke();
            break;
        case "send":
            // An optional fourth word is passed as an int if it parses, else as a bool, else as
            // the raw string: 3 passes 3, true passes true.
            target.SendMessage(a[2], a.Length < 4 ? null : int.TryParse(a[3], out int n) ? n : bool.TryParse(a[3], out bool b) ? b : a[3]);
            break;
        case "slide":
            target.GetComponent<Slider>().value = F(a[2]);
            break;
        case "stick":
            CrossPlatformInputManager.SetAxis("Horizontal", F(a[1]));
            CrossPlatformInputManager.SetAxis("Vertical", F(a[2]));
            break;
        case "drag":
            CrossPlatformInputManager.SetAxis("Mouse X", F(a[1]));
            CrossPlatformInputManager.SetAxis("Mouse Y", F(a[2]));
            CrossPlatformInputManager.SetAxis("Mouse ScrollWheel", F(a[3]));
            break;
        case "pick":
            target.GetComponent<ColorPicker>().Pick(new Color(F(a[2]), F(a[3]), F(a[4])));
            break;
        case "move":
            target.transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4]));
            break;
        case "where":
            Console.WriteLine(a[1] + " " + target.transform.position);
            break;
    }
    Frames(1);
}

// Runs n frames, telling each scene that loads and, when it changes, what the player can tap.
void Frames(int n)
{
    for (int i = 0; i < n && !Application.quitting; i++)
    {
        if (GameObject.Find("Joystick") == null)
        {
            // A hidden joystick is a released one.
            CrossPlatformInputManager.SetAxis("Horizontal", 0);
            CrossPlatformInputManager.SetAxis("Vertical", 0);
        }
        Host.Frame(1f / 60);
        if (SceneManager.GetActiveScene().buildIndex != scene)
        {
            scene = SceneManager.GetActiveScene().buildIndex;
            Console.WriteLine("scene " + scene);
        }
    }
    var names = UnityEngine.Object.FindObjectsOfType<Behaviour>().Where(b => b is Button || b is Slider).Select(b => b.name);
    string now = "tap: " + string.Join(", ", GameObject.Find("Joystick") != null ? names.Append("Joystick") : names);
    if (UIManager.instance != null)
    {
        now += "  panel: " + string.Join(", ", UIManager.instance.panels.Where(p => p.activeSelf).Select(p => p.name));
    }
    // The list is built only after the last frame, so even a long wait prints it at most once.
    if (now != taps)
    {
        taps = now;
        Console.WriteLine(now);
    }
}

// Invariant culture makes 0.5 parse the same under any locale.
static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
