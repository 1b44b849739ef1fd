using System.Collections.Generic;
using System.Runtime.Serialization;
using Backend.UserApi.Model.Locations;
using Backend.UserApi.Model.Nodes;

namespace Backend.UserApi.Responses
{
	[DataContract]
	public class LocationsResponse : BaseResponse
	{
	    internal LocationsResponse()
	    {
            // This constructor does not run when the serializer builds the object, so these lists
            // are only present for instances created in code. A parsed reply lacking these keys
            // leaves them null.
            Locations = new List<Location>();
            VpnCustomLocations = new List<VpnCustomLocation>();
	    }

	    [DataMember(Name = "locations")]
        public IList<Location> Locations { get; internal set; }

        [DataMember(Name = "vpn_custom_locations")]
        public IList<VpnCustomLocation> VpnCustomLocations { get; internal set; }
	}
}
