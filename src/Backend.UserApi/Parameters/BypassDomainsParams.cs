/*
 * Holds the inputs for downloading the bypass domain list. Carrier, server and hash have no
 * ParamName, so they are used to build the remote file URI instead of being sent as query values.
 * Each read of ResponseMapper creates a new mapper.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;
using Backend.UserApi.Model;
using Backend.UserApi.Model.Nodes;

namespace Backend.UserApi.Parameters {
	public class BypassDomainsParams {
		public BypassDomainsParams(Carrier carrier, ProvidedServer server, string hash) {
			this.Carrier = carrier;
			this.Server = server;
			this.Hash = hash;
		}

		#region Getters & Setters

		[StringifyIncluded]
		public Carrier Carrier { get; }

		[StringifyIncluded]
		public ProvidedServer Server { get; }

		[StringifyIncluded]
		public string Hash { get; }

		internal static BypassDomainsResponseMapper ResponseMapper => new BypassDomainsResponseMapper();

		#endregion

		public override string ToString() {
			return this.AttributesToString();
		}
	}
}
