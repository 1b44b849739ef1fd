/*
 * Publishes a static Woof event, raised by the navigation extension after each region navigation
 * request, carrying the region name and target screen type; the sender argument is always null.
 */
using System;

namespace Mystique.Navigation
{
    public class WatchdogEventArgs : EventArgs
    {
        internal WatchdogEventArgs(string regionName, Type targetScreen)
        {
            RegionName = regionName;
            TargetScreen = targetScreen;
        }

        public string RegionName { get; }
        public Type  TargetScreen { get; }
    }

    public static class NavigationWatchdog
    {
        public static event EventHandler<WatchdogEventArgs> Woof;

        internal static void MakeWoof(string regionName, Type targetScreen)
        {
            Woof?.Invoke(null, new WatchdogEventArgs(regionName, targetScreen));
        }

    }
}
