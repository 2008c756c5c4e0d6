// Stands in for the ads' own screens (Vungle, Unity Ads, AdMob): an ad shows as a line of output
// and ends after 3 seconds of unscaled frames as a completed view, or as a skipped one when
// CloseShowingAd (the player's `close`) ends it first.
using System;

public static class StandInAds {
    private const float AdSeconds = 3f;

    // Ends the showing ad now; its skipped view is reported in a later frame.
    public static bool CloseShowingAd() {
        StandInRunner runner = StandInRunner.Current;
        if(runner == null || runner.showingAd == null) return false;
        Action<bool> ad = runner.showingAd;
        runner.showingAd = null;
        StandInRunner.Later(0f, delegate { ad(false); });
        return true;
    }

    internal static void Show(string line, Action<bool> onEnd) {
        StandInRunner runner = StandInRunner.Get();
        StandInRunner.Print(line);
        runner.showingAd = onEnd;
        StandInRunner.Later(AdSeconds, delegate {
            if(ReferenceEquals(runner.showingAd, onEnd)) {
                runner.showingAd = null;
                onEnd(true);
            }
        });
    }
}
