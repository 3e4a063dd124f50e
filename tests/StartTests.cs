/*
 * Checks the screens before gameplay: consent, main menu, vehicle and level selection, and
 * loading. Each test starts a scene through Play.Start, then uses Load to reload a scene while
 * keeping the prefs, so stored choices act like a later launch. Clicked reports whether a click
 * started the click sound. Log captures what the game writes to the console, where URL openings
 * and analytics events appear. Scene changes are read from Play.Scene after one more frame of Dt.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The start: consent, main menu, vehicle and level selection, loading.
/// </summary>
public class StartTests
{
    const float Dt = 1f / 60;

    // Loads a scene keeping the prefs: the next launch, or the game's own load.
    static void Load(int scene)
    {
        // Unlike Play.Start, this runs no Host.Reset, so the prefs and static flags set earlier
        // stay in force.
        SceneManager.LoadScene(scene);
        Host.Frame(Dt);
    }

    static bool Shown(string name) => Play.Find(name) != null;
    /// <summary>
    /// Joins, in the order given and separated by spaces, the names of those objects that are
    /// active; if none are active it gives an empty string.
    /// </summary>
    static string Showing(params string[] names) => string.Join(" ", names.Where(Shown));

    // What each level item shows: its open button, its video button or its lock.
    static string Items() => Showing(Enumerable.Range(0, 9).SelectMany(i => new[] { "Open" + i, "Video" + i, "Lock" + i }).ToArray());

    // Clicks the button and tells whether the click sound started.
    static bool Clicked(string name)
    {
        SoundManager sound = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
        // Stopping source 0 first makes isPlaying afterwards reflect this click only, not a sound
        // left from an earlier one.
        sound.StopSound(0);
        Play.Click(name);
        return sound.sound_source[0].isPlaying;
    }

    // Runs the action and returns what the game logged meanwhile.
    static string Log(Action action)
    {
        // Console output is redirected, and the finally block restores it even when the action
        // throws, as an Assert inside it may.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    [Fact]
    public void Consent_OkStoresConsentStartsAdsThenMainMenu()
    {
        Play.Start(0);
        Assert.True(Shown("UserConsent"));
        Assert.False(PluginsInitialization.isPluginInitialized);
        Play.Click("Ok");
        Assert.False(Shown("UserConsent"));
        Assert.Equal(1, PlayerPrefs.GetInt("UserConsent"));
        // Ok stores UserConsent 1 and NoAdsAllow 0; the -1 default tells a stored 0 apart from a
        // missing key.
        Assert.Equal(0, PlayerPrefs.GetInt("NoAdsAllow", -1));
        Assert.True(ConsoliAds.Instance.initialized && ConsoliAds.Instance.userConsent);
        // Ads start with consent at once. The plugin flag is set within 4.9 seconds, and the main
        // menu, scene 1, loads between 4.9 and 5.1 seconds.
        Host.Run(4.9f);
        Assert.True(PluginsInitialization.isPluginInitialized);
        Assert.Equal(0, Play.Scene);
        Host.Run(0.2f);
        Assert.Equal(1, Play.Scene);
    }

    [Fact]
    public void Consent_NoStartsAdsWithoutConsentAndNextLaunchKeepsTheChoice()
    {
        Play.Start(0);
        Play.Click("No");
        Host.Frame(Dt);
        // No stores NoAdsAllow 1 and starts ads without consent. On the next launch the screen is
        // skipped, and consent is still withheld.
        Assert.Equal(1, PlayerPrefs.GetInt("NoAdsAllow"));
        Assert.False(ConsoliAds.Instance.userConsent);
        Assert.True(PluginsInitialization.isPluginInitialized);
        Load(0);
        Assert.False(Shown("UserConsent"));
        Assert.False(ConsoliAds.Instance.userConsent);
    }

    [Fact]
    public void Consent_StoredConsentSkipsScreenToMainMenu()
    {
        Play.Start(0);
        // Stored consent is read at launch: the screen is skipped, ads start with consent, and the
        // menu follows after about 5 seconds.
        PlayerPrefs.SetInt("UserConsent", 1);
        Load(0);
        Assert.False(Shown("UserConsent"));
        Assert.True(ConsoliAds.Instance.userConsent);
        Assert.True(PluginsInitialization.isPluginInitialized);
        Host.Run(5.1f);
        Assert.Equal(1, Play.Scene);
    }

    [Fact]
    public void Consent_PrivacyPolicyOpensStudioPageAndLogsEvent()
    {
        Play.Start(0);
        string log = Log(() => Play.Click("PrivacyPolicy"));
        // The scene picks StudioPrivacyPolicy.Prism.
        Assert.Contains("OpenURL http://www.studio-three.example/privacypolicy.html", log);
        // The click also sends an analytics design event, and the consent screen stays open.
        Assert.Contains("Design event: UI_Navigation : GDPR_Consent_Screen : PrivacyPolicyClick", log);
        Assert.True(Shown("UserConsent"));
    }

    [Fact]
    public void MainMenu_PlayOpensVehicleSelection()
    {
        Play.Start(1);
        // The Play button plays the click sound, and vehicle selection, scene 2, loads on the next
        // frame.
        Assert.True(Clicked("Play"));
        Host.Frame(Dt);
        Assert.Equal(2, Play.Scene);
    }

    [Fact]
    public void MainMenu_PanelsOneAtATimeLinksAndQuitEachWithClick()
    {
        string[] panels = { "HomePanel", "SettingsPanel", "ExitPanel" };
        Play.Start(1);
        // Exactly one of the three panels is active at a time, and each button switches to its
        // panel with the click sound.
        Assert.Equal("HomePanel", Showing(panels));
        Assert.True(Clicked("Settings"));
        Assert.Equal("SettingsPanel", Showing(panels));
        Assert.True(Clicked("SettingsHome"));
        Assert.Equal("HomePanel", Showing(panels));
        Assert.True(Clicked("ExitMain"));
        Assert.Equal("ExitPanel", Showing(panels));
        Assert.True(Clicked("ExitHome"));
        Assert.Equal("HomePanel", Showing(panels));
        string log = Log(() => Assert.True(Clicked("RateUs") && Clicked("MoreApps")));
        Assert.Contains("OpenURL http://play.google.com/store/apps/details?id=com.example.sports.car.builder.mechanic.simulator", log);
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Developer", log);
        Play.Click("ExitMain");
        // Opening the exit panel does not quit; only Quit sets Application.quitting.
        Assert.False(Application.quitting);
        Assert.True(Clicked("Quit"));
        Assert.True(Application.quitting);
    }

    [Fact]
    public void VehicleSelection_LocksAboveHighestUnlockedAndOnlyUnlockedOnesOpenLevelSelection()
    {
        Play.Start(2);
        PlayerPrefs.SetInt("Vehicles", 1);
        Load(2);
        // With Vehicles 1, vehicles 0 and 1 are open and 2 and 3 are locked. A locked vehicle
        // makes no sound and does not leave the scene.
        Assert.Equal("Lock2 Lock3", Showing("Lock0", "Lock1", "Lock2", "Lock3"));
        Assert.False(Clicked("Vehicle2"));
        Host.Frame(Dt);
        Assert.Equal(2, Play.Scene);
        Assert.True(Clicked("Vehicle0"));
        Host.Frame(Dt);
        // An open vehicle leads to level selection, scene 3, and becomes the current vehicle.
        Assert.Equal(3, Play.Scene);
        Assert.Equal(0, VehicleSelection.currentVehicle);
    }

    [Fact]
    public void Back_FromLevelToVehicleSelectionToMainMenu()
    {
        Play.Start(3);
        // Back leads from level selection, scene 3, to vehicle selection, scene 2, and from there
        // to the main menu, scene 1.
        Play.Click("Back");
        Host.Frame(Dt);
        Assert.Equal(2, Play.Scene);
        Play.Click("Back");
        Host.Frame(Dt);
        Assert.Equal(1, Play.Scene);
    }

    [Fact]
    public void LevelSelection_OpenShowsPanelAndPlayStartsLevelThroughLoading()
    {
        Play.Start(3);
        PlayerPrefs.SetInt("VehicleNumber0Level", 2);
        Load(3);
        Assert.False(Shown("Play1"));
        Assert.True(Clicked("Open1"));
        // Opening level 1 swaps its open button for a play button and starts the door animation.
        // Play goes to the loading scene, 4, with level 1 chosen.
        Assert.True(Shown("Play1") && !Shown("Open1"));
        Assert.True(Play.Find("DoorLeft1").GetComponent<Animator>().enabled);
        Assert.True(Clicked("Play1"));
        Host.Frame(Dt);
        Assert.Equal(4, Play.Scene);
        Assert.Equal(1, LevelSelection.leveNum);
    }

    [Fact]
    public void LevelSelection_ItemsOpenUpToUnlockedThenVideoBelowEightThenLocked()
    {
        Play.Start(3);
        PlayerPrefs.SetInt("VehicleNumber0Level", 2);
        Load(3);
        // With 2 stored, levels 0 to 2 are open, level 3 is offered for a video, and the rest are
        // locked. With 7 stored, levels 0 to 7 are open; level 8 is locked, with no video offered.
        Assert.Equal("Open0 Open1 Open2 Video3 Lock4 Lock5 Lock6 Lock7 Lock8", Items());
        PlayerPrefs.SetInt("VehicleNumber0Level", 7);
        Load(3);
        Assert.Equal("Open0 Open1 Open2 Open3 Open4 Open5 Open6 Open7 Lock8", Items());
    }

    [Fact]
    public void LevelSelection_RewardedVideoUnlocksOneLevelForThisVehicle()
    {
        Play.Start(3, vehicle: 1, plugins: true);
        PlayerPrefs.SetInt("VehicleNumber1Level", 2);
        Load(3);
        // With plugins initialized, the video unlocks level 3 for vehicle 1 alone: its stored
        // level becomes 3 while vehicle 0's stays 0. The video offer moves to level 4.
        Assert.True(Clicked("Video3"));
        Host.Frame(Dt);
        Assert.Equal(3, PlayerPrefs.GetInt("VehicleNumber1Level"));
        Assert.Equal(0, PlayerPrefs.GetInt("VehicleNumber0Level"));
        Assert.Equal("Open0 Open1 Open2 Open3 Video4 Lock5 Lock6 Lock7 Lock8", Items());
    }

    [Fact]
    public void MScroller_ItemsShrinkOutsideCentreBandAndGrowInside()
    {
        Play.Start(3);
        Host.Run(3);
        // After 3 seconds, the centred item has scale 1 and items outside the centre band shrink
        // to about 0.71.
        Assert.Equal(1f, Scale("Level0"));
        Assert.InRange(Scale("Level1"), 0.7f, 0.72f);
        Assert.InRange(Scale("Level8"), 0.7f, 0.72f);
        // The player scrolls one item on: item 1 comes to the centre.
        Play.Find("Content").transform.localPosition = new Vector3(-400, 0, 0);
        Host.Run(3);
        Assert.InRange(Scale("Level0"), 0.7f, 0.72f);
        Assert.InRange(Scale("Level1"), 0.98f, 1f);
    }

    /// <summary>
    /// Only the x scale is read.
    /// </summary>
    static float Scale(string name) => Play.Find(name).transform.localScale.x;

    [Fact]
    public void Loading_OpensNextSceneAfterFiveSeconds()
    {
        Play.Start(4);
        // At 4.9 seconds the loading scene is still active; at most 12 more frames, 0.2 seconds,
        // reach scene 5.
        Host.Run(4.9f);
        Assert.Equal(4, Play.Scene);
        // Stops on the load frame: scene 5's own frames are the gameplay tests' part.
        for (int i = 0; i < 12 && Play.Scene == 4; i++)
        {
            Host.Frame(Dt);
        }
        Assert.Equal(5, Play.Scene);
    }
}
