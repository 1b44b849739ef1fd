using System.Collections.Generic;
using System.Runtime.Serialization;
using Backend.UserApi.Model.RemoteConfig;

namespace Backend.UserApi.Responses
{
	[DataContract]
	public class RemoteConfigResponse : BaseResponse
	{
		internal RemoteConfigResponse()
		{
		}

	    [DataMember(Name = "application")]
        internal Application Application { get; set; }

        public IList<string> SupportEmails { get; internal set; }

        public IList<string> TorrentIpAddresses { get; internal set; }

	    public string ByPassHash { get; internal set; }

	    public string PatchData { get; set; }

        public string ClientNetworksListHash { get; internal set; }
        
        [DataMember(Name = "disable_optimal_location")]
        public bool DisableOptimalLocation { get; internal set; }

        public string CurrentVersion { get; set; }

        public string DownloadAddress { get; set; }

        public string CurrentVersionDebug { get; set; }

        public string DownloadAddressDebug { get; set; }

        public string PurchasePageAddress { get; set; }
        
        [DataMember(Name = "files")]
        internal Files Files { get; set; }

        [OnDeserializing]
        internal void Initialize(StreamingContext ctx)
        {
            // Defaults to "OK" when "result" is absent. The two lists start empty because they are
            // not data members and the serializer runs no constructor.
            RawResult = "OK";
            SupportEmails = new List<string>();
            TorrentIpAddresses = new List<string>();
        }
    }
}
