namespace Mystique.Navigation.Constants
{
    public static class RegionNames
    {
        /// <summary>
        /// NavigationService writes these names as literals, so a change here must be made there
        /// too.
        /// </summary>
        public const string Shell = "Shell";
        public const string Main = "Main";
        public const string MainMenu = "MainMenu";
    }
}
