// Stand-in for the VPN SDK's connection state enum, which is the maker's and not served here.
// It holds only the states that the converters of 004 use.
namespace Hydra.Sdk.Windows.Enum
{
    public enum VpnConnectionState
    {
        Disconnected,
        Connected,
        Connecting,
        Disconnecting
    }
}
