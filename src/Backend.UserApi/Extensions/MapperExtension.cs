/*
 * Reads a long as milliseconds since the Unix epoch and returns that instant as a UTC DateTime;
 * negative values land before the epoch.
 */
using System;

namespace Backend.UserApi.Extensions
{
    internal static class MapperExtension
    {
        internal static DateTime FromUnixTimestamp(this long timestamp)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(timestamp);
        }
    }
}
