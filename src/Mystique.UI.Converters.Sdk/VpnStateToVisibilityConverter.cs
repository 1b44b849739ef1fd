/*
 * Shows or hides an element by testing whether the bound VPN state equals the configured
 * VpnConnectionState.
 */
using System;

using System.Windows;
using System.Windows.Data;


namespace Mystique.UI.Converters.Sdk
{
	[ValueConversion(typeof(Hydra.Sdk.Windows.Enum.VpnConnectionState), typeof(Visibility))]
	public class VpnStateToVisibilityConverter : IValueConverter
	{
		/// <summary>
		/// Left unset, both visibilities keep the enum default Visible, so the element shows in
		/// every state.
		/// </summary>
		public Visibility PositiveVisibility { get; set; }
		public Visibility NegativeVisibility { get; set; }
		public Hydra.Sdk.Windows.Enum.VpnConnectionState VpnConnectionState { get; set; }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			CheckProperties();

			return (Hydra.Sdk.Windows.Enum.VpnConnectionState)value == VpnConnectionState ? PositiveVisibility : NegativeVisibility;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			CheckProperties();

			// Only the positive visibility identifies a single state; any other visibility could
			// come from several states, so null is returned.
			if ((Visibility)value != PositiveVisibility)
				return null;

			return VpnConnectionState;
		}

		private void CheckProperties()
		{
			Shared.Check.NotNull(PositiveVisibility, nameof(PositiveVisibility));
			Shared.Check.NotNull(NegativeVisibility, nameof(NegativeVisibility));
			Shared.Check.NotNull(VpnConnectionState, nameof(VpnConnectionState));
		}
	}
}
