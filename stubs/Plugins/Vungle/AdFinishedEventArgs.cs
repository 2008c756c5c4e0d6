// Stands in for the Vungle SDK's ad-finished event arguments.
public class AdFinishedEventArgs {
    public bool IsCompletedView { get; set; }
}
