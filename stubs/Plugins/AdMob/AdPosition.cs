// Stands in for the AdMob Unity plugin's AdPosition.
namespace admob {
    public class AdPosition {
        public const int BOTTOM_CENTER = 5;
    }
}
