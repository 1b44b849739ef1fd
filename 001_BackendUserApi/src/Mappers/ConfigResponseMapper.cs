using System.Text.RegularExpressions;
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class ConfigResponseMapper : ResponseMapper<ConfigResponse>
    {
        /// <summary>
        /// Quoted strings are read only after the base parse reports success. The base parse fills
        /// in the result state.
        /// </summary>
        internal override ConfigResponse FromResponse(string data)
        {
            ConfigResponse response = base.FromResponse(data);
            if (!response.IsSuccess) return response;

            ParseValues(response, data);
            return response;
        }

        private static void ParseValues(ConfigResponse response, string data)
        {
            // Matches single- or double-quoted strings, allowing backslash-escaped characters
            // inside. The quotes stay part of each match value.
            var quotedWordlRegex = new Regex("([\"'])(?:(?=(\\\\?))\\2.)*?\\1");
            MatchCollection matches = quotedWordlRegex.Matches(data);

            // Matches are taken in key, value pairs. An odd match count makes the final matches[i
            // + 1] out of range, and a repeated key makes Add throw.
            for (int i = 0; i < matches.Count; i += 2)
            {
                response.Config.Add(matches[i].Value, matches[i + 1].Value);
            }
        }
    }
}
