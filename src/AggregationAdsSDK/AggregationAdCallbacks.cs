/*
 * Groups string constants for interstitial and video ad callback events, with one static class per
 * ad kind, and the value of each constant matches its own name.
 */
namespace AggregationAdsSDK
{
    public static class AggregationInterstitialAdCallback
    {
        public const string AggregationInterstitialDismissScreen = "AggregationInterstitialDismissScreen";
        public const string AggregationInterstitialPresentScreen = "AggregationInterstitialPresentScreen";
    }

    public static class AggregationVideoAdkCallback
    {
        public const string PlayVideoAdError = "PlayVideoAdError";
        public const string AggregationVideoAdCanSendReward = "AggregationVideoAdCanSendReward";
        public const string AggregationVideoAdCannotSendReward = "AggregationVideoAdCannotSendReward";
    }
}
