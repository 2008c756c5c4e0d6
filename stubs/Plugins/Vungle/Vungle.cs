// Stands in for the Vungle SDK's Unity class: placements load a frame after loadAd (raising
// adPlayableEvent), and playAd shows the ad through StandInAds.
using System;
using System.Collections.Generic;

public static class Vungle {
    public static event Action<string> onAdStartedEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<string, bool> adPlayableEvent;

    private static readonly List<string> available = new List<string>();

    /// <summary>
    /// Empty here: nothing is set up or loaded, so a placement becomes available only after loadAd.
    /// </summary>
    public static void init(string appId, string[] placements) {
    }

    public static void loadAd(string placementID) {
        StandInRunner.Later(0f, delegate {
            if(!available.Contains(placementID)) available.Add(placementID);
            Action<string, bool> handler = adPlayableEvent;
            if(handler != null) handler(placementID, true);
        });
    }

    public static bool isAdvertAvailable(string placementID) {
        return available.Contains(placementID);
    }

    public static void playAd(string placementID) {
        available.Remove(placementID);
        StandInRunner.Later(0f, delegate {
            Action<string> handler = onAdStartedEvent;
            if(handler != null) handler(placementID);
        });
        StandInAds.Show("Vungle: showing ad " + placementID, delegate (bool completed) {
            Action<string, AdFinishedEventArgs> handler = onAdFinishedEvent;
            if(handler != null) handler(placementID, new AdFinishedEventArgs { IsCompletedView = completed });
        });
    }

    /// <summary>
    /// The options are ignored here, unlike the Vungle SDK, which applies them to playback.
    /// </summary>
    public static void playAd(Dictionary<string, object> options, string placementID) {
        playAd(placementID);
    }
}
