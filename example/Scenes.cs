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

    static void Consent() { }
    static void MainMenu() { }
    static void VehicleSelection() { }
    static void LevelSelection() { }
    static void Loading() { }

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
