/*
 * Reports app events and screen views to Google Analytics by building a Measurement Protocol URL
 * and posting it. GetServiceUri sets the shared parameters from the fields given at construction,
 * and SendEvent or SendScreen add the hit type and its values. Send then posts the URL with no
 * body. The async methods can be awaited, while TrackEvent and TrackScreen start the same work on
 * the thread pool and return at once. Failures while building or sending are caught and dropped,
 * so callers never see them.
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;

using Backend.UserApi.Extensions;

namespace Mystique.Analytics
{
    public class GoogleAnalyticsSender : IAnalyticsSender
    {
        private const string ServiceUrlString = "https://www.google-analytics.com/collect";
        private string trackingId;
        private string deviceId;
        private string appName;
        private string appVersion;

        /// <summary>
        /// Leaves appName and appVersion null, yet GetServiceUri still passes them to AddParameter.
        /// </summary>
        public GoogleAnalyticsSender (string trackingId, string deviceId)
        {
            this.trackingId = trackingId;
            this.deviceId = deviceId;
        }

        public GoogleAnalyticsSender (string trackingId, string deviceId, string appName, string appVersion)
        {
            this.trackingId = trackingId;
            this.deviceId = deviceId;
            this.appName = appName;
            this.appVersion = appVersion;
        }

        public async Task TrackEventAsync (string category, string eventName, string label = null)
        {
            await SendEvent (category, eventName, label).ConfigureAwait (false);
        }

        public void TrackEvent (string category, string eventName, string label = null)
        {
            // The started task is not kept, so this returns before the request is sent and nothing
            // observes its completion.
            Task.Run (async () => {
                await TrackEventAsync (category, eventName, label).ConfigureAwait (false);
            });
        }

        public async Task TrackScreenAsync (string name)
        {
            await SendScreen (name).ConfigureAwait (false);
        }

        public void TrackScreen (string name)
        {
            Task.Run (async () => {
                await TrackScreenAsync (name).ConfigureAwait (false);
            });
        }

        private static async Task Send (Uri uri)
        {
            // Each hit gets its own client and a request without content, so the query string is
            // the whole payload.
            using (HttpClient client = new HttpClient ())
            {
                client.DefaultRequestHeaders.Clear ();
                using (HttpRequestMessage request = new HttpRequestMessage
                {
                    RequestUri = uri,
                    Method = HttpMethod.Post,
                }) {
                    // The response is not inspected, so a rejected hit looks the same as an
                    // accepted one.
                    await client.SendAsync (request).ConfigureAwait (false);
                }
            }
        }

        private async Task SendEvent (string category, string eventName, string label = null)
        {
            // The empty catch also covers errors from GetServiceUri and AddParameter, so SendEvent
            // never throws.
            try {
                var requestUrl = GetServiceUri ();
                requestUrl = requestUrl.AddParameter ("t", "event");
                requestUrl = requestUrl.AddParameter ("ec", category);
                requestUrl = requestUrl.AddParameter ("ea", eventName);
                // Null and empty labels both leave the el parameter out.
                if (!string.IsNullOrEmpty (label))
                {
                    requestUrl = requestUrl.AddParameter ("el", label);
                }
                await Send (requestUrl).ConfigureAwait (false);
            } catch {
            }
        }

        private async Task SendScreen (string name)
        {
            try {
                var requestUrl = GetServiceUri ();
                requestUrl = requestUrl.AddParameter ("t", "screenview");
                requestUrl = requestUrl.AddParameter ("cd", name);
                await Send (requestUrl).ConfigureAwait (false);
            } catch {
            }
        }

        private Uri GetServiceUri()
        {
            var requestUrl  = new Uri (ServiceUrlString);
            requestUrl = requestUrl.AddParameter ("v", "1");
            requestUrl = requestUrl.AddParameter ("tid", trackingId);
            requestUrl = requestUrl.AddParameter ("cid", deviceId);
            requestUrl = requestUrl.AddParameter ("an", appName);
            requestUrl = requestUrl.AddParameter ("av", appVersion);
            // The local tick count makes each URL distinct; for example, two hits one millisecond
            // apart differ by 10000 ticks.
            requestUrl = requestUrl.AddParameter ("z", DateTime.Now.Ticks.ToString (CultureInfo.InvariantCulture));
            return requestUrl;
        }
    }
}
