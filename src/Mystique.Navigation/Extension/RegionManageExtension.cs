/*
 * Navigates a named Prism region to a UserControl by its full type name and then raises
 * NavigationWatchdog.Woof. Both public Navigate overloads reject a null region manager. They then
 * call NavigateInternal directly when already on the WPF dispatcher thread, or run it through
 * Dispatcher.Invoke from any other thread. The view must have been registered under that same full
 * name, for example by RegisterScreenForNavigation, for the request to find it.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Mystique.Shared;
using Prism.Regions;

namespace Mystique.Navigation.Extension
{
	/// <summary>
	/// Extension class that includes Navigation Methods
	/// </summary>
	public static class RegionManageExtension
	{
		/// <summary>
		/// Navigates to the given component
		/// </summary>
		/// <typeparam name="T">Component to be loaded</typeparam>
		/// <param name="regionManager">From IRegionManager DI</param>
		/// <param name="regionName">Name of the region (needs to be filled)</param>
		public static void Navigate<T>(this IRegionManager regionManager, string regionName)
			where T : UserControl
		{
			Check.NotNull(regionManager, nameof(regionManager));
			// Comparing threads skips Invoke on the UI thread; from another thread Invoke blocks
			// the caller until the navigation call has run.
			var actualThread = Application.Current.Dispatcher.Thread;
			if (actualThread == Thread.CurrentThread)
			{
				NavigateInternal<T>(regionManager, regionName);
				return;
			}
			Application.Current.Dispatcher.Invoke(() => { NavigateInternal<T>(regionManager, regionName); });
		}

		public static void Navigate<T>(this IRegionManager regionManager, string regionName,
			NavigationParameters navigationParameters) where T : UserControl
		{
			Check.NotNull(regionManager, nameof(regionManager));
			var actualThread = Application.Current.Dispatcher.Thread;
			if (actualThread == Thread.CurrentThread)
			{
				NavigateInternal<T>(regionManager, regionName, navigationParameters);
				return;
			}
			Application.Current.Dispatcher.Invoke(() => { NavigateInternal<T>(regionManager, regionName, navigationParameters); });
		}

		private static void NavigateInternal<T>(IRegionManager regionManager, string regionName)
		{
			regionManager.Regions[regionName].RequestNavigate(typeof(T).FullName);
			// The watchdog fires after RequestNavigate returns, on the dispatcher thread, with the
			// requested type.
			NavigationWatchdog.MakeWoof(regionName, typeof(T));
		}
		
		private static void NavigateInternal<T>(IRegionManager regionManager, string regionName, NavigationParameters navigationParameters)
		{
			regionManager.Regions[regionName].RequestNavigate(typeof(T).FullName, navigationParameters);
			NavigationWatchdog.MakeWoof(regionName, typeof(T));
		}
	}
}
