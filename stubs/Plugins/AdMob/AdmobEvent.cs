// Stands in for the AdMob Unity plugin's AdmobEvent names.
namespace admob {
    public class AdmobEvent {
        public const string onAdLoaded = "onAdLoaded";
        public const string onAdClosed = "onAdClosed";
    }
}
