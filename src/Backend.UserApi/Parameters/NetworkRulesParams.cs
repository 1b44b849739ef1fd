/*
 * Bundles the carrier, the provided server and a hash for a network-rules request, and exposes the
 * mapper for its response. ToString returns the attribute text of the marked members.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;
using Backend.UserApi.Model;
using Backend.UserApi.Model.Nodes;

namespace Backend.UserApi.Parameters
{
    public class NetworkRulesParams
    {
        public NetworkRulesParams(Carrier carrier,
            ProvidedServer server,
            string hash)
        {
            Carrier = carrier;
            Server = server;
            Hash = hash;
        }

        [StringifyIncluded]
        public Carrier Carrier { get; }

        [StringifyIncluded]
        public ProvidedServer Server { get; }

        [StringifyIncluded]
        public string Hash { get; }

        /// <summary>
        /// This is a static getter, so each read builds a new mapper.
        /// </summary>
        internal static NetworkRulesResponseMapper ResponseMapper => new NetworkRulesResponseMapper();

        public override string ToString() => this.AttributesToString();
    }
}
