/*
 * Merges the parsed countries and private groups into the single VpnNodes list, then stamps every
 * node in that list with the constructor's Carrier. VpnNodes must already exist after parsing, and
 * any nodes parsed directly into it also get the carrier.
 */
using Backend.UserApi.Model.Nodes;
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class NodesResponseMapper : ResponseMapper<NodesResponse>
    {
        private readonly Carrier carrier;

        public NodesResponseMapper(Carrier carrier)
        {
            this.carrier = carrier;
        }

        internal override NodesResponse FromResponse(string data)
        {
            NodesResponse response = base.FromResponse(data);

            foreach (VpnServerCountry country in response.VpnCountries)
            {
                response.VpnNodes.Add(country);
            }

            foreach (VpnPrivateGroup group in response.VpnPrivateGroups)
            {
                response.VpnNodes.Add(group);
            }

            foreach (VpnNode node in response.VpnNodes)
            {
                node.Carrier = carrier;
            }

            return response;
        }
    }
}
