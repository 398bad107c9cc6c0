namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represent the result of an in-app purchase initiated in a <c>BannerView</c>.
    /// It must be confirmed when the purchase has been processed.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product identifier of the in-app purchase.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId
        {
            // Get-only, so a result always refers to the product it was created for, which
            // FinishPurchase then confirms.
            get;
        }

        /// <summary>
        /// Finishes the purchase. This should be called when an In-App Purchase was successfully
        /// processed.
        /// </summary>
        void FinishPurchase();
    }

}
