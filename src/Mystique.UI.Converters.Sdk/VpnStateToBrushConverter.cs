/*
 * Maps a VPN connection state to one of four brushes set from markup, and maps a brush back to its
 * state.
 */
using System;

using System.Windows.Data;
using System.Windows.Media;
using Hydra.Sdk.Windows.Enum;


namespace Mystique.UI.Converters.Sdk
{
	[ValueConversion(typeof(VpnConnectionState), typeof(Brush))]
	public class VpnStateToBrushConverter : IValueConverter
	{
		public Brush DisconnectedBrush { get; set; }
		public Brush ConnectedBrush { get; set; }
		public Brush ConnectingBrush { get; set; }
		public Brush DisconnectingBrush { get; set; }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The cast throws on a null or non-state value, and a state outside the four handled
			// ones falls through to ArgumentOutOfRangeException.
			switch ((VpnConnectionState)value)
			{
				case VpnConnectionState.Disconnected:
					return DisconnectedBrush;
				case VpnConnectionState.Connected:
					return ConnectedBrush;
				case VpnConnectionState.Connecting:
					return ConnectingBrush;
				case VpnConnectionState.Disconnecting:
					return DisconnectingBrush;
			}

			throw new ArgumentOutOfRangeException("value");
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var brush = (Brush)value;

			// Brushes are compared with ==, so the same instances set on the properties must come
			// back. Checks run in order, so if ConnectedBrush and ConnectingBrush share one brush,
			// ConvertBack returns Connected.
			if (brush == DisconnectedBrush)
				return VpnConnectionState.Disconnected;

			if (brush == ConnectedBrush)
				return VpnConnectionState.Connected;

			if (brush == ConnectingBrush)
				return VpnConnectionState.Connecting;

			if (brush == DisconnectingBrush)
				return VpnConnectionState.Disconnecting;

			throw new ArgumentOutOfRangeException("value");
		}
	}
}
