/*
 * Splits a plain-text body into one domain per line and drops blank lines; a null or empty body
 * gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class BypassDomainsResponseMapper : ResponseMapper<BypassDomainsResponse>
    {
        internal override BypassDomainsResponse FromResponse(string response)
        {
            if (string.IsNullOrEmpty(response))
            {
                return new BypassDomainsResponse(new List<string>());
            }

            // Only '\n' separates lines, so a body with "\r\n" endings leaves '\r' at the end of
            // each domain.
            IEnumerable<string> domains = response.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            return new BypassDomainsResponse(domains.ToList());
        }
    }
}
