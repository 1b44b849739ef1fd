/*
 * Holds the reply to a provider lookup. Newtonsoft.Json fills the get-only lists through the
 * constructor by matching its parameter names to the JSON keys, while Registered is set after
 * construction.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Mystique.Auth.Response
{
    public class FetchProvidersResponse
    {
        public FetchProvidersResponse(IList<string> allProviders, IList<string> signinMethods)
        {
            AllProviders = allProviders;
            SigninMethods = signinMethods;
        }

        public bool Registered { get; set; }

        [JsonProperty("allProviders")]
        public IList<string> AllProviders { get; }

        [JsonProperty("signinMethods")]
        public IList<string> SigninMethods { get; }
    }
}
