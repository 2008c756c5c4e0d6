// Stands in for Unity Ads' Advertisement: ads are ready a frame after Initialize and after each
// show; Show shows the ad through StandInAds and answers its ShowOptions.resultCallback.
namespace UnityEngine.Advertisements {
    public static class Advertisement {
        private static bool ready;

        public static bool isSupported {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId, bool testMode) {
            isInitialized = true;
            StandInRunner.Later(0f, delegate { ready = true; });
        }

        public static bool IsReady(string placementId) {
            return ready;
        }

        public static void Show(string placementId, ShowOptions showOptions) {
            ready = false;
            isShowing = true;
            StandInRunner.Later(0f, delegate { ready = true; });
            StandInAds.Show("Unity Ads: showing ad " + placementId, delegate (bool completed) {
                isShowing = false;
                showOptions.resultCallback(completed ? ShowResult.Finished : ShowResult.Skipped);
            });
        }
    }
}
