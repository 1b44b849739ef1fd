using System.Collections.Generic;
using System.Runtime.Serialization;
using Backend.UserApi.Model.Nodes;

namespace Backend.UserApi.Responses
{
	[DataContract]
	public class NodesResponse : BaseResponse
	{
		[DataMember(Name = "countries")]
		public IList<VpnServerCountry> VpnCountries { get; private set; }

		[DataMember(Name = "private_groups")]
		public IList<VpnPrivateGroup> VpnPrivateGroups { get; private set; }

		public IList<VpnNode> VpnNodes { get; private set; }

        [OnDeserializing]
        internal void Initialize(StreamingContext ctx)
        {
            // Countries and private groups are pre-filled with empty lists, so they stay non-null
            // when those keys are missing. VpnNodes is not a data member and remains the empty
            // list created here.
            RawResult = "OK";
            VpnCountries = new List<VpnServerCountry>();
            VpnPrivateGroups = new List<VpnPrivateGroup>();
            VpnNodes = new List<VpnNode>();
        }
	}
}
