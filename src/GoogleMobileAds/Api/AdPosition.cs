namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position where the banner view is placed. For phones, only Top and Bottom
    /// are currently supported.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Member order fixes the underlying values, so Top is 0.
        /// </summary>
        Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center
    }
}
