// Stand-in for the ConsoliAds ad SDK: no ads are shown. A rewarded video shows only after
// initialize and LoadRewarded of its slot, and completes at once: on the next frame, as the SDK
// reports it after the call that showed it has returned.
using System;
using System.Collections.Generic;

public class ConsoliAds
{
    public static ConsoliAds Instance { get; } = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;

    public bool initialized { get; private set; }
    public bool userConsent { get; private set; }
    readonly HashSet<int> loaded = new HashSet<int>();
    bool showing;

    public void initialize(bool userConsent)
    {
        initialized = true;
        this.userConsent = userConsent;
    }

    public void LoadRewarded(int slot) => loaded.Add(slot);

    public void ShowRewardedVideo(int slot)
    {
        showing |= initialized && loaded.Contains(slot);
    }

    // Called by the host each frame.
    internal void Complete()
    {
        if (showing)
        {
            showing = false;
            onRewardedVideoAdCompletedEvent?.Invoke();
        }
    }

    // A new launch: nothing initialized or loaded.
    internal void Reset()
    {
        initialized = userConsent = showing = false;
        loaded.Clear();
    }
}
