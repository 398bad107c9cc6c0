namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumerate the different possible results of a purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// No explicit values, so Failure=0, Success=1, Cancelled=2, InvalidProduct=3. Reordering
        /// the members changes these numbers.
        /// </summary>
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }
}
