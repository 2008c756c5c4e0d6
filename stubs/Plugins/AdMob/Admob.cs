// Stands in for the AdMob Unity plugin's Admob: the interstitial loads a frame after
// loadInterstitial (onAdLoaded), shows through StandInAds and reports onAdClosed at its end;
// the banner prints when shown (loading a frame later) and when removed.
using System;

namespace admob {
    public class Admob {
        public event Action<string, string> interstitialEventHandler;
        public event Action<string, string> bannerEventHandler;

        private static Admob instance;
        private bool interstitialReady;

        public static Admob Instance() {
            if(instance == null) instance = new Admob();
            return instance;
        }

        /// <summary>
        /// The banner and interstitial IDs are ignored and nothing is set up here, while the
        /// plugin's initAdmob starts the AdMob SDK with them.
        /// </summary>
        public void initAdmob(string bannerID, string fullID) {
        }

        public void loadInterstitial() {
            StandInRunner.Later(0f, delegate {
                interstitialReady = true;
                RaiseInterstitial(AdmobEvent.onAdLoaded);
            });
        }

        public bool isInterstitialReady() {
            return interstitialReady;
        }

        public void showInterstitial() {
            if(!interstitialReady) return;
            interstitialReady = false;
            StandInAds.Show("AdMob: showing interstitial", delegate (bool completed) {
                RaiseInterstitial(AdmobEvent.onAdClosed);
            });
        }

        /// <summary>
        /// Size, position and margin are ignored and nothing is drawn, only a line printed, unlike
        /// the plugin, which places a banner on screen.
        /// </summary>
        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName) {
            StandInRunner.Print("AdMob: banner " + instanceName + " shown");
            StandInRunner.Later(0f, delegate {
                Action<string, string> handler = bannerEventHandler;
                if(handler != null) handler(AdmobEvent.onAdLoaded, "");
            });
        }

        public void removeBanner(string instanceName) {
            StandInRunner.Print("AdMob: banner " + instanceName + " removed");
        }

        private void RaiseInterstitial(string eventName) {
            Action<string, string> handler = interstitialEventHandler;
            if(handler != null) handler(eventName, "");
        }
    }
}
