/*
 * Carries the carrier and protocol type for a nodes request; ProtocolType is tagged with the
 * parameter name "type".
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;
using Backend.UserApi.Misc;
using Backend.UserApi.Model.Nodes;

namespace Backend.UserApi.Parameters
{
    public class NodesParams
    {
        public NodesParams(Carrier carrier, ProtocolType protocolType)
        {
            Carrier = carrier;
            ProtocolType = protocolType;

            // Unlike the other parameter types, the mapper is made once per instance and bound to
            // this carrier.
            ResponseMapper = new NodesResponseMapper(carrier);
        }

        [StringifyIncluded]
        public Carrier Carrier { get; }

        [StringifyIncluded]
        [ParamName("type")]
        public ProtocolType ProtocolType { get; }

        internal NodesResponseMapper ResponseMapper { get; }

        public override string ToString() => this.AttributesToString();
    }
}
