using System.Runtime.Serialization;

namespace Backend.UserApi.Responses
{
	[DataContract]
	public class PurchaseResponse : BaseResponse
	{
		internal PurchaseResponse()
		{
		}
 
		public bool IsPurchased { get; internal set; }

	    [OnDeserializing]
	    internal void Initialize(StreamingContext ctx)
	    {
	        // Purchase replies may carry no "result", so "OK" is the default that a present field
	        // replaces.
	        RawResult = "OK";
	    }
	}
}
