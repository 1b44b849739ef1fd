/*
 * Short identifiers for the Bypass and Networks remote files.
 */
namespace Backend.UserApi.Constants
{
    internal static class RemoteFileNames
    {
        internal const string Bypass = "bpl";
        internal const string Networks = "cnl";
    }
}
