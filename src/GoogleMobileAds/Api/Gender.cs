namespace GoogleMobileAds.Api 
{
    /// <summary>
    /// Represents the gender associated with a user.
    /// Used to target ads.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so a default Gender value means Unknown.
        /// </summary>
        Unknown, Male, Female
    }
}
