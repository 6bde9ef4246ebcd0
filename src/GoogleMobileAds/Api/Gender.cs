namespace GoogleMobileAds.Api
{
    /// <summary> Represents the possible gender values for a publisher.</summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so it is the default value of this type.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
