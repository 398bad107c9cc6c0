namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represent a listener that handles in-app purchases started from an ad
    /// and processes them by the app itself.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the given in-app purchase.
        /// </summary>
        /// <param name="purchase">The purchase to process.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
