/*
 * Registers a UserControl type for Prism navigation under its full type name, the key
 * RegionManageExtension navigates by.
 */
using System.Windows.Controls;
using Prism.Ioc;

namespace Mystique.Navigation.Extension
{
	public static class ContainerRegistryExtension
	{
		public static void RegisterScreenForNavigation<T>(this IContainerRegistry containerRegistry) where T : UserControl
		{
			containerRegistry.RegisterForNavigation(typeof(T), typeof(T).FullName);
		}

	}
}
