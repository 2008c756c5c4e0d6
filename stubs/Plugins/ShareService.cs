// Stands in for the platform's share sheet: prints what is shared and reports success.
public class ShareService {
    public static void Share(string text, System.Action<bool> onResult) {
        StandInRunner.Print("ShareService: share " + text);
        onResult(true);
    }
}
