/*
 * Contract for showing a UserControl in the main or shell region, optionally with parameters, and
 * for choosing a home screen by traffic-limit state.
 */
using Prism.Regions;
using System.Windows.Controls;

namespace Mystique.Navigation
{
    public interface INavigationService
    {
        void NavigateMainRegion<T>(NavigationParameters navigationParameters = null) where T : UserControl;
        void NavigateShellRegion<T>(NavigationParameters navigationParameters = null) where T : UserControl;

        void NavigateToHomeWithTrafficCheck<THome, TExceeded>()
            where THome : UserControl where TExceeded : UserControl;
    }
}
