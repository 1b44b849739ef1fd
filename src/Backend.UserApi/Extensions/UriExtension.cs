/*
 * Appends URL-encoded query parameters to a Uri one at a time, rebuilding the whole query through
 * UriBuilder on each call. BuildUrlParameters folds the pairs through AddParameterIfNotNull. Null
 * entries, values whose text is null or empty, and any key equal to access_token never reach the
 * URL.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using Backend.UserApi.Misc;

namespace Backend.UserApi.Extensions
{
    internal static class UriExtension
    {
        internal static Uri AddParameter(this Uri url, string paramName, object paramValue)
        {
            var uriBuilder = new UriBuilder(url);
            var sb = new StringBuilder();

            // UriBuilder.Query includes the leading '?', so it is stripped before the existing
            // query is joined with '&'.
            string query = uriBuilder.Query.TrimStart('?');

            // Let's avoid converting object to string again and again by calling ToString()
            string paramStringValue = paramValue?.ToString() ?? string.Empty;
            // Only the value is encoded, and paramName is appended as given; for example, "a b&c"
            // becomes "a+b%26c".
            paramStringValue = WebUtility.UrlEncode(paramStringValue);

            // Is this the very first parameter to append to url?
            if (string.IsNullOrEmpty(query))
            {
                sb.Append(paramName);
                sb.Append('=');
                sb.Append(paramStringValue);
            }
            else
            {
                sb.Append(query);
                sb.Append('&');
                sb.Append(paramName);
                sb.Append('=');
                sb.Append(paramStringValue);
            }

            uriBuilder.Query = null;
            uriBuilder.Query = sb.ToString();

            return uriBuilder.Uri;
        }

        internal static Uri AddParameterIfNotNull(this Uri url, string paramName, object paramValue)
        {
            // A value whose ToString is empty, such as an empty string, is skipped like null, and
            // the url is returned unchanged.
            if (paramValue != null && (!string.IsNullOrEmpty(paramValue.ToString()))) return AddParameter(url, paramName, paramValue);

            return url;
        }

        internal static Uri BuildUrlParameters(this Uri url, params QueryKeyValue[] keys)
        {
            return keys.Where(
                x => x != null && x.Key != "access_token").Aggregate(url, (current, key) => current.AddParameterIfNotNull(key.Key, key.Value));
        }
    }
}
