namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represent a callback interface used to communicate when an in-app purchase handled by
    /// Google Play has completed. When this method is
    /// called the purchase has already been made and it can be fulfilled, for example, call:
    /// <c>IInAppPurchaseResult.FinishPurchase()</c> to indicate that the in-app purchase is
    /// complete.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// This method is called when an In-App Purchase button has been clicked and
        /// successfully processed by Google Play. The purchase has already been made and it's up
        /// to the app developer to fulfill the purchase, for example, call:
        /// <c>IInAppPurchaseResult.FinishPurchase()</c> to indicate that the in-app purchase is
        /// complete.
        /// </summary>
        /// <param name="result">Result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
        /// <summary>
        /// Determines whether a purchase is valid given a SKU id either by a call to
        /// the billing service or by searching the list of inventory for that product.
        /// </summary>
        /// <returns><c>true</c> if is valid purchase the specified sku; otherwise, <c>false</c>.</returns>
        /// <param name="sku">The product identifier.</param>
        bool IsValidPurchase(string sku);
        /// <summary>
        /// Gets the android public key. This must be called on the game thread in Android.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey { get; }
    }
}
