namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum containing gender settings for publisher provided user data.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Explicit values fix the integer behind each member.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
