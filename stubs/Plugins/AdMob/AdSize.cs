// Stands in for the AdMob Unity plugin's AdSize.
namespace admob {
    public class AdSize {
        public static readonly AdSize Banner = new AdSize();
    }
}
