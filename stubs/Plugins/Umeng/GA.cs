// Stands in for the Umeng game analytics SDK's GA: each call prints the event it would record.
namespace Umeng {
    public class GA : Analytics {
        public enum PaySource {
            AppStore = 1,
            GooglePlay = 2
        }

        // The scripts name no source; callers pass a cast value.
        public enum BonusSource {
        }

        public static void Pay(double cash, PaySource source, double coin) {
            Record("pay " + cash + " from " + source + " for " + coin + " coins");
        }

        public static void Pay(double cash, PaySource source, string item, int amount, double price) {
            Record("pay " + cash + " from " + source + " for " + amount + " " + item + " at " + price);
        }

        public static void Buy(string item, int amount, double price) {
            Record("buy " + amount + " " + item + " at " + price);
        }

        public static void Use(string item, int amount, double price) {
            Record("use " + amount + " " + item + " at " + price);
        }

        public static void SetUserLevel(int level) {
            Record("user level " + level);
        }

        public static void StartLevel(string level) {
            Record("start level " + level);
        }

        public static void FinishLevel(string level) {
            Record("finish level " + level);
        }

        public static void FailLevel(string level) {
            Record("fail level " + level);
        }

        /// <summary>
        /// The enum names no sources, so a cast value prints as its number.
        /// </summary>
        public static void Bonus(double coin, BonusSource source) {
            Record("bonus " + coin + " from " + source);
        }
    }
}
