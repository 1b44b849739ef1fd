using System;
using System.Net.Http.Headers;
using System.Text;

namespace Mystique.Auth.Extension
{
    internal static class HttpHeadersExtension
    {
        internal static void InjectBasicAuthorizationHeader(this HttpRequestHeaders headers, string userName, string password)
        {
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
            headers.Authorization = new AuthenticationHeaderValue("Basic", credentials);
        }

        internal static void InjectXProjectHeader(this HttpRequestHeaders headers, string xproject)
        {
            headers.Add("X-Project", xproject);
        }
    }
}
