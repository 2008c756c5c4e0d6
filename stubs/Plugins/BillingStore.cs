// Stands in for the app store's billing: prints the purchase request and answers unpaid.
// Only tests may set answerPaid (by reflection).
public class BillingStore {
    private static bool answerPaid;

    public static void Purchase(string productId, System.Action<bool> onResult) {
        StandInRunner.Print("BillingStore: purchase " + productId + (answerPaid ? " paid" : " unpaid"));
        onResult(answerPaid);
    }
}
