namespace GoogleMobileAds.Api
{
    /// <summary>Represents the different positions an ad can have.</summary>
    public enum AdPosition
    {
        /// <summary>
        /// These are fixed screen anchors. A pixel position uses the x, y overload of
        /// CreateBannerView.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
