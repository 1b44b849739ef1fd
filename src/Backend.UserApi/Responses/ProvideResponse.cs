using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Backend.UserApi.Model;
using Backend.UserApi.Model.Provide;
using Backend.UserApi.Misc;

namespace Backend.UserApi.Responses
{
	[DataContract]
	public class ProvideResponse : BaseResponse
	{
		[DataMember(Name = "client_ip")]
		public string ClientIp { get; internal set; }

		public DateTime CreateTime { get; internal set; }

		public DateTime ExpireTime { get; internal set; }

		[DataMember(Name = "user_country")]
		public string UserCountry { get; internal set; }

		[DataMember(Name = "username")]
		public string UserName { get; internal set; }

		[DataMember(Name = "password")]
		public string Password { get; internal set; }

		/// <summary>
		/// The Hydra certificate takes precedence, and the OpenVPN one is used only when it is
		/// null.
		/// </summary>
		public string Certificate { get { return HydraCertificate ?? OpenVpnCertificate; } }

		[DataMember(Name = "openvpn_cert")]
		public string OpenVpnCertificate { get; internal set; }

		[DataMember(Name = "hydra_cert")]
		public string HydraCertificate { get; internal set; }

		[DataMember(Name = "protocol")]
		internal string Protocol { get; set; }

		public ProtocolType ProtocolType { get; internal set; }

		[DataMember(Name = "servers")]
		public IList<ProvidedServer> ProvidedServers { get; internal set; }

        [DataMember(Name = "config")]
        public Config Config { get; set; }
	}
}
