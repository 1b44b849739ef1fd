/*
 * Region name strings shared by navigation code; NavigationService routes screens into Main and
 * Shell.
 */
namespace Mystique.Navigation.Constants
{
    public static class RegionNames
    {
        public const string Shell = "Shell";
        public const string Main = "Main";
        public const string MainMenu = "MainMenu";
    }
}
