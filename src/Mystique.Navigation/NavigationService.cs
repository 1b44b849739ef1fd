/*
 * Implements INavigationService over Prism's IRegionManager. The main and shell methods map to the
 * region names in RegionNames and delegate to the RegionManageExtension Navigate overloads, which
 * handle UI-thread marshalling. Home navigation reads IUserInfoProvider.IsTrafficLimitExceeded and
 * shows one of two screens in the main region.
 */
using Mystique.Infrastructure.UserInfo;
using Mystique.Navigation.Constants;
using Mystique.Navigation.Extension;
using Prism.Regions;
using System.Windows.Controls;

namespace Mystique.Navigation
{
    public class NavigationService : INavigationService
    {
        private readonly IRegionManager regionManager;

        private readonly IUserInfoProvider userInfoProvider;

        public NavigationService(IRegionManager regionManager, IUserInfoProvider userInfoProvider)
        {
            this.regionManager = regionManager;
            this.userInfoProvider = userInfoProvider;
        }

        public void NavigateMainRegion<T>(NavigationParameters navigationParameters = null) where T : UserControl
        {
            // A null argument selects the overload without NavigationParameters, so callers may
            // simply omit it.
            if (navigationParameters == null)
                regionManager.Navigate<T>(RegionNames.Main);
            else
                regionManager.Navigate<T>(RegionNames.Main, navigationParameters);
        }

        public void NavigateShellRegion<T>(NavigationParameters navigationParameters = null) where T : UserControl
        {
            if (navigationParameters == null)
                regionManager.Navigate<T>(RegionNames.Shell);
            else
                regionManager.Navigate<T>(RegionNames.Shell, navigationParameters);
        }

        public void NavigateToHomeWithTrafficCheck<THome, TExceeded>() 
            where THome : UserControl where TExceeded : UserControl
        {
            // The flag is read on every call rather than cached, so a change in the user's traffic
            // state affects the next navigation.
            if (userInfoProvider.IsTrafficLimitExceeded)
            {
                NavigateMainRegion<TExceeded>();
            }
            else
            {
                NavigateMainRegion<THome>();
            }
        }
    }
}
