// Stand-in for the ConsoliAds ad SDK: no ads are shown. A rewarded video shows only after
// initialize and LoadRewarded of its slot, and completes at once.
using System;
using System.Collections.Generic;

public class ConsoliAds
{
    public static ConsoliAds Instance { get; } = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;

    public bool initialized { get; private set; }
    public bool userConsent { get; private set; }
    readonly HashSet<int> loaded = new HashSet<int>();

    public void initialize(bool userConsent)
    {
        initialized = true;
        this.userConsent = userConsent;
    }

    public void LoadRewarded(int slot) => loaded.Add(slot);

    public void ShowRewardedVideo(int slot)
    {
        if (initialized && loaded.Contains(slot))
        {
            onRewardedVideoAdCompletedEvent?.Invoke();
        }
    }
}
