/*
 * Holds the carrier and protocol type for a locations request. Only ProtocolType is sent as a
 * query value, named type. The carrier supplies the bearer token and is handed to the mapper.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;
using Backend.UserApi.Misc;
using Backend.UserApi.Model.Nodes;

namespace Backend.UserApi.Parameters {
	public class LocationsParams {
		public LocationsParams(Carrier carrier, ProtocolType protocolType) {
			this.Carrier = carrier;
			this.ProtocolType = protocolType;
		}

		#region Getters & Setters

		[StringifyIncluded]
		public Carrier Carrier { get; }

		[ParamName("type"), StringifyIncluded]
		public ProtocolType ProtocolType { get; }

		/// <summary>
		/// This is an instance property, not a static one, because each mapper is built with this
		/// request's carrier.
		/// </summary>
		internal LocationsResponseMapper ResponseMapper => new LocationsResponseMapper(this.Carrier);

		#endregion

		public override string ToString() {
			return this.AttributesToString();
		}
	}
}
