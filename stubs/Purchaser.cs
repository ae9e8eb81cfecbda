// Stand-in for the billing service's Purchaser. It answers unpaid: no purchase ever completes, so
// nothing in the game or the example sets these flags; only a test's own call may.
public class Purchaser
{
    public static bool GetcoinsCongrats;
    public static bool OfferCongrats;
}
