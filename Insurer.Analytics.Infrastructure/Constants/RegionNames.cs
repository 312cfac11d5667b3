namespace Insurer.Analytics.Infrastructure.Constants
{
    /// <summary>
    /// Each value must equal the name a region is registered under.
    /// </summary>
    public static class RegionNames
    {
        public const string NavigationRegion = "NavigationRegion";
        public const string LeftRegion = "LeftRegion";
        public const string MainRegion = "MainRegion";
        public const string RightRegion = "RightRegion";
        public const string BusyRegion = "BusyRegion";

    }
}
