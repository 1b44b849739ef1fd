using System.Runtime.Serialization;
using Backend.UserApi.Model.UserInfo;

namespace Backend.UserApi.Responses
{
	[DataContract]
	public class LoginResponse : BaseResponse
	{
		internal LoginResponse()
		{
		}

		[DataMember(Name = "access_token")]
		public string AccessToken { get; internal set; }

        [DataMember(Name = "subscriber")]
        internal Subscriber Subscriber { get; set; }

	    public string Name { get; internal set; }

        public long UserId { get; internal set; }

        public int DevicesLimit { get; internal set; }

        public int ActivatedDevices { get; internal set; }

        public int ActiveSessions { get; internal set; }

        public int SessionsLimit { get; internal set; }

        public string CarrierName { get; internal set; }

        public string CarrierId { get; internal set; }
	}
}
