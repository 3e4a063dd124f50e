using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's six scenes in code, where Unity would load them from scene files; Register
/// makes them the build list. Buttons are wired as the scenes' inspector would wire them.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        Host.buildList = new Action[] { Consent, MainMenu, VehicleSelection, LevelSelection, Loading, Gameplay };
    }

    // 0: the consent screen with its three buttons, and the plugins' start beside it.
    static void Consent()
    {
        UserConsent consent = Make("UserConsent").AddComponent<UserConsent>();
        consent.Policy = StudioPrivacyPolicy.Prism;
        MakeButton("Ok", consent.gameObject, consent.Ok);
        MakeButton("No", consent.gameObject, consent.No);
        MakeButton("PrivacyPolicy", consent.gameObject, consent.PrivacyPolicy);
        Make("PluginsInitialization").AddComponent<PluginsInitialization>();
    }

    // 1: the menu's panels in the order MainMenu reads them: home, settings, exit. A button sends
    // its case name; names are unique among the panels since one panel shows at a time.
    static void MainMenu()
    {
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        GameObject home = Make("HomePanel", menu.gameObject);
        GameObject settings = Make("SettingsPanel", menu.gameObject);
        GameObject exit = Make("ExitPanel", menu.gameObject);
        MakeButton("Play", home, () => menu.btnEvents("Play"));
        MakeButton("Settings", home, () => menu.btnEvents("Settings"));
        MakeButton("RateUs", home, () => menu.btnEvents("RateUs"));
        MakeButton("MoreApps", home, () => menu.btnEvents("MoreApps"));
        MakeButton("ExitMain", home, () => menu.btnEvents("ExitMain"));
        MakeButton("SettingsHome", settings, () => menu.btnEvents("Home"));
        MakeButton("Quit", exit, () => menu.btnEvents("Quit"));
        MakeButton("ExitHome", exit, () => menu.btnEvents("Home"));
        MakeSoundManager();
    }

    // 2: four vehicles, each a button whose child 0 is its lock overlay.
    static void VehicleSelection()
    {
        VehicleSelection selection = Make("VehicleSelection").AddComponent<VehicleSelection>();
        selection.vehicleContainer = Make("Vehicles", selection.gameObject);
        for (int i = 0; i < 4; i++)
        {
            int vehicle = i;
            Button button = MakeButton("Vehicle" + i, selection.vehicleContainer, () => selection.selectVehicle(vehicle));
            button.transform.localPosition = new Vector3(-450 + 300 * i, 0, 0);
            Make("Lock" + i, button.gameObject).AddComponent<Image>();
        }
        MakeButton("Back", selection.gameObject, selection.Back);
        MakeSoundManager();
    }

    // 3: nine level items along a horizontal scroll list; the item's sibling index is its level.
    // Levels wires the open, video and play buttons itself.
    static void LevelSelection()
    {
        LevelSelection selection = Make("LevelSelection").AddComponent<LevelSelection>();
        selection.scrollRect = Make("ScrollView", selection.gameObject).AddComponent<ScrollRect>();
        selection.content = Make("Content", selection.scrollRect.gameObject);
        selection.levelPos = new float[9];
        for (int i = 0; i < 9; i++)
        {
            selection.levelPos[i] = 540 + 400 * i;
            GameObject item = Make("Level" + i, selection.content, selection.levelPos[i]);
            item.AddComponent<Levels>();
            item.AddComponent<MScroller>();
            MakeLevelFrame(i, item);
        }
        MakeButton("Back", selection.gameObject, selection.Back);
        MakeSoundManager();
    }

    // The item's child 0 in the layout Levels reads: 0 a title, 1 and 2 animators (off until
    // opened), 3 the level panel (hidden; its last child the Play button), 4 open, 5 video, 6 lock.
    static void MakeLevelFrame(int i, GameObject item)
    {
        GameObject frame = Make("Frame" + i, item);
        Make("Title" + i, frame).AddComponent<Text>().text = "Level " + (i + 1);
        Make("DoorLeft" + i, frame).AddComponent<Animator>().enabled = false;
        Make("DoorRight" + i, frame).AddComponent<Animator>().enabled = false;
        GameObject panel = Make("Panel" + i, frame);
        Make("Info" + i, panel).AddComponent<Text>();
        Make("Play" + i, panel).AddComponent<Button>();
        panel.SetActive(false);
        Make("Open" + i, frame).AddComponent<Button>();
        Make("Video" + i, frame).AddComponent<Button>();
        Make("Lock" + i, frame).AddComponent<Image>();
    }

    // 4: the splash that loads the next scene.
    static void Loading()
    {
        Make("Loading").AddComponent<Loading>();
    }

    // An object under parent at a local position.
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Button MakeButton(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // The scene's SoundManager, tagged SoundManager, with one AudioSource a sound.
    static SoundManager MakeSoundManager()
    {
        SoundManager sound = Make("SoundManager").AddComponent<SoundManager>();
        sound.tag = "SoundManager";
        sound.sound_source = new AudioSource[10];
        for (int i = 0; i < sound.sound_source.Length; i++)
        {
            sound.sound_source[i] = Make("Sound" + i, sound.gameObject).AddComponent<AudioSource>();
        }
        return sound;
    }
}
