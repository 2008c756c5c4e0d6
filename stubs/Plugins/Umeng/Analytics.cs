// Stands in for the Umeng analytics SDK's Analytics: each call prints the event it would record.
namespace Umeng {
    public class Analytics {
        /// <summary>
        /// The real SDK starts its Umeng analytics session here; this stub starts nothing.
        /// </summary>
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) {
            Record("start " + appKey + " channel " + channelId);
        }

        public static void PageBegin(string pageName) {
            Record("page begin " + pageName);
        }

        public static void PageEnd(string pageName) {
            Record("page end " + pageName);
        }

        public static void Event(string eventId) {
            Record("event " + eventId);
        }

        public static void Event(string eventId, string label) {
            Record("event " + eventId + " label " + label);
        }

        protected static void Record(string text) {
            StandInRunner.Print("Umeng: " + text);
        }
    }
}
