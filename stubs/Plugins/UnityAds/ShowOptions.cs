// Stands in for Unity Ads' ShowOptions.
namespace UnityEngine.Advertisements {
    public class ShowOptions {
        public System.Action<ShowResult> resultCallback { get; set; }
    }
}
