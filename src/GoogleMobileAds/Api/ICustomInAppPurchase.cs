namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represent an in-app purchase that will be to the user. This is supposed to be
    /// assigned as a listener in the <c>ICustomInAppPurchaseProcessor</c> that will
    /// process the purchase and it will be recording the resolution of the purchase
    /// that lets the app know if it got fulfilled or failed due to any reason.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product id.
        /// </summary>
        /// <value>The product id.</value>
        string ProductId { get; }
        /// <summary>
        /// Records the purchase resolution.
        /// </summary>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
