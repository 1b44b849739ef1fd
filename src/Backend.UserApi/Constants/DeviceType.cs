/*
 * Holds the device-type string constant used for Windows clients.
 */
namespace Backend.UserApi.Constants
{
    internal static class DeviceType
    {
        public const string Windows = "windows";
    }
}
