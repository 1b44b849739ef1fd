using System;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security;
using System.Security.Cryptography;

using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

using Backend.UserApi.Responses;
using Backend.UserApi.Proxies;
using Backend.UserApi.Model;
using Backend.UserApi.Model.Enums;
using Backend.UserApi.Model.Locations;
using Backend.UserApi.Model.Nodes;
using Backend.UserApi.Model.Provide;
using Backend.UserApi.Model.RemoteConfig;
using Backend.UserApi.Model.UserInfo;
using Backend.UserApi.Misc;

using Backend.UserApi.Parameters;
using Backend.UserApi.RemoteFiles;

namespace Backend.UserApi
{
	public class BackendService : IBackendService
	{
		private bool useProxy;

		public BackendService(Uri baseUri)
		{
            // This sets the process-wide protocol list to TLS 1.2 only, which affects every other
            // HTTP connection in the process, not just this service.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			// BaseUri and UseProxy live on a static proxy, so every BackendService instance shares
			// them; creating a second instance changes the first one's target.
			BackendServiceProxy.BaseUri = baseUri;
			UseProxy = true;
		}

		public bool UseProxy
		{
			get { return useProxy; }
			set
			{
				useProxy = value;
				// Forwarded to the static proxy, so the value applies process-wide. The backing
				// field only mirrors the last value set through this instance.
				BackendServiceProxy.UseProxy = value;
			}
		}

		public Task<LoginResponse> LoginAsync(LoginParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.LoginAsync(parameters);
		}

		public Task<LogoutResponse> LogoutAsync(LogoutParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.LogoutAsync(parameters);
		}

		public Task<VerifyResponse> VerifyAsync(VerifyParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.VerifyAsync(parameters);
		}

		public Task<CredentialsResponse> CredentialsAsync(CredentialsParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.CredentialsAsync(parameters);
		}

		public Task<NodesResponse> NodesAsync(NodesParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.NodesAsync(parameters);
		}

		public Task<CountersResponse> CountersAsync(CountersParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.CountersAsync(parameters);
		}

		public Task<IsVpnResponse> IsVpnAsync()
		{
			return BackendServiceProxy.IsVpnAsync();
		}

		public Task<ConfigResponse> ConfigAsync()
		{
			return BackendServiceProxy.ConfigAsync();
		}

		public Task<RemainingTrafficResponse> RemainingTrafficAsync(RemainingTrafficParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.RemainingTrafficAsync(parameters);
		}

		public Task<RemoteConfigResponse> RemoteConfigAsync(RemoteConfigParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.RemoteConfigAsync(parameters);
		}

		public Task<PurchaseResponse> PurchaseAsync(PurchaseParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.PurchaseAsync(parameters);
		}

		public Task<CurrentResponse> CurrentAsync(CurrentParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.CurrentAsync(parameters);
		}

		public Task<ProvideResponse> ProvideAsync(ProvideParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.ProvideAsync(parameters);
		}

		public Task<BypassDomainsResponse> BypassDomainsAsync(BypassDomainsParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.BypassDomainsAsync(parameters);
		}

		public Task<NetworkRulesResponse> NetworkRulesAsync(NetworkRulesParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.NetworkRulesAsync(parameters);
		}

		public Task<FeedbackResponse> FeedbackAsync(FeedbackParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.FeedbackAsync(parameters);
		}

        public Task<LocationsResponse> LocationsAsync(LocationsParams parameters)
        {
            Check.NotNull(parameters, "parameters");
            return BackendServiceProxy.LocationsAsync(parameters);
        }
	}
}
namespace Backend.UserApi
{
	internal static class Check
	{
		internal static void NotNull<T>(T value, string parameterName)
		{
			// For value types this comparison is always false, so only references and nullables
			// are checked.
			if (value == null)
			{
				throw new ArgumentNullException(parameterName);
			}
		}
	}
}
namespace Backend.UserApi
{
	internal static class ResponseParser
	{
		internal static T Parse<T>(string data) where T : BaseResponse
		{
			try
			{
				return Deserialize<T>(data);
			}
			catch (SerializationException exception)
			{
				// Builds an empty T through its non-public constructor, so a reply that is not
				// valid JSON still comes back as a failed response instead of throwing. Only
				// SerializationException is caught; any other failure propagates to the caller.
				var response = (T)Activator.CreateInstance(typeof(T), true);
				response.SetError(exception.Message);
				return response;
			}
		}

		private static T Deserialize<T>(string data) where T : BaseResponse
		{
            var serializer = new DataContractJsonSerializer(typeof(T));
			// The text is encoded as UTF-16 little-endian; DataContractJsonSerializer detects that
			// encoding from the bytes, so the encoding passed to GetBytes must stay one the
			// serializer can detect.
			using (var memoryStream = new MemoryStream(Encoding.Unicode.GetBytes(data)))
			{
				var rawResult = (T)serializer.ReadObject(memoryStream);
				string result = rawResult.RawResult;
				// The "result" field is kept raw and also mapped to a ResponseResult. An unknown
				// or missing value maps to None rather than failing.
				ResponseResult responseResult = ParseResponseResult(result);
				rawResult.SetResult(result, responseResult);
                // A reply counts as failed when it carries an error text or the result is
                // NotAuthorized. For NotAuthorized with no error text, the raw result string
                // becomes the error, so Error is never left empty in that case unless the raw
                // result is empty too.
                if (!string.IsNullOrEmpty(rawResult.Error) || rawResult.Result == ResponseResult.NotAuthorized)
				{
					string error = rawResult.Error ?? rawResult.RawResult;
					rawResult.SetError(error);
				}
				return rawResult;
			}
		}

        private static ResponseResult ParseResponseResult(string result)
		{
			if (string.IsNullOrEmpty(result))
			{
				return ResponseResult.None;
			}

			// Matching ignores case, so "ok" and "OK" map to the same value. When no pair matches,
			// FirstOrDefault returns a default pair whose Key is null, which the next check treats
			// as unknown.
			KeyValuePair<string, ResponseResult> parseResult =
				ResponseResultRelation.ResponseResultPairs
					.FirstOrDefault(x => result.Equals(x.Key, StringComparison.OrdinalIgnoreCase));

			if (parseResult.Key == null)
			{
				return ResponseResult.None;
			}
			return parseResult.Value;
		}
	}
}
namespace Backend.UserApi
{
	public abstract class BaseLoggerListener
	{
		public abstract void Trace(string message);
		public abstract void Trace(string message, params object[] args);
		public abstract void Fault(string message, params object[] args);
		public abstract void Fault(string message, Exception exception);

		protected static string CreateDecoratedMessage(string messageType, string message, params  object[] args)
		{
			Check.NotNull(args, "args");
			string prefix = GetLogPrefixString(messageType);
			// Formatting is applied only when args are given, so a message with literal braces and
			// no args is logged as is. With args, stray braces throw a FormatException.
			string postfix = (args.Length > 0) ? string.Format(CultureInfo.InvariantCulture, message, args) : message;
			return prefix + " " + postfix;
		}

		protected static string CreateDecoratedMessageNewLine(string messageType, string message, params object[] args)
		{
			return CreateDecoratedMessage(messageType, message, args) + Environment.NewLine;
		}

		protected static string CreateDecoratedMessage(Exception exception)
		{
			Check.NotNull(exception, "exception");
			var sb = new StringBuilder(string.Format(CultureInfo.CurrentCulture, "Exception: {0}{1}", Environment.NewLine, exception));
			Exception innerException = exception.InnerException;
			while(innerException != null)
			{
				// Each inner exception is appended on its own, although exception.ToString() above
				// already includes the inner chain, so inner details can appear twice.
				sb.Append(string.Format(CultureInfo.CurrentCulture, "{0} Inner Exception: {1}{2}", Environment.NewLine, Environment.NewLine, innerException));
				innerException = innerException.InnerException;
			}

			return sb.ToString();
		}

		private static string GetLogPrefixString(string logMessageType)
		{
			// The timestamp carries no year and uses local time.
			return "[" + DateTime.Now.ToString("MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "]" + " [" + logMessageType + "]";
		}
	}
}
namespace Backend.UserApi
{
	public class ConsoleLoggerListener : BaseLoggerListener
	{
		public override void Trace(string message)
		{
		}

		public override void Trace(string message, params object[] args)
		{
		}

		public override void Fault(string message, params object[] args)
		{
		}

		public override void Fault(string message, Exception exception)
		{
		}
	}
}
namespace Backend.UserApi
{
	public class FileLoggerListener : BaseLoggerListener
	{
		private readonly string logFilePath;

		public FileLoggerListener(string path)
		{
			try
			{
				logFilePath = path;

				// A path with no directory part gives an empty or null directory, which makes
				// DirectoryInfo throw. That is caught, and the path is still kept, so later writes
				// go to the working directory.
				string logDirectory = Path.GetDirectoryName(path);

				var directoryInfo = new DirectoryInfo(logDirectory);

				if (!directoryInfo.Exists)
				{
					Directory.CreateDirectory(logDirectory);
				}
			}
			catch (Exception exception)
			{
				LogException(exception);
			}
		}

		public override void Trace(string message)
		{
			if (string.IsNullOrEmpty(logFilePath))
			{
				return;
			}

			try
			{
				File.AppendAllText(logFilePath, CreateDecoratedMessageNewLine("Trace", message));
			}
			catch (Exception exception)
			{
				LogException(exception);
			}
		}

		public override void Trace(string message, params object[] args)
		{
			if (string.IsNullOrEmpty(logFilePath))
			{
				return;
			}

			try
			{
				File.AppendAllText(logFilePath, CreateDecoratedMessageNewLine("Trace", message, args));
			}
			catch (Exception exception)
			{
				LogException(exception);
			}
		}

		public override void Fault(string message, params object[] args)
		{
			if (string.IsNullOrEmpty(logFilePath))
			{
				return;
			}

			try
			{
				File.AppendAllText(logFilePath, CreateDecoratedMessageNewLine("Fault", message, args));
			}
			catch (Exception exception)
			{
				LogException(exception);
			}
		}

		public override void Fault(string message, Exception exception)
		{
			if (string.IsNullOrEmpty(logFilePath))
			{
				return;
			}

			try
			{
				// The exception block goes after a " |" separator on the same entry and spans
				// several lines.
				File.AppendAllText(logFilePath, CreateDecoratedMessageNewLine("Fault", message + " |" + CreateDecoratedMessage(exception)));
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
		}

		private static void LogException(Exception exception)
		{
		}
	}
}
namespace Backend.UserApi
{
	public static class SdkLogger
	{
		private static readonly List<BaseLoggerListener> LoggerListeners = new List<BaseLoggerListener>();

		public static bool IsEnabled
		{
			get { return LoggerListeners.Any(); }
		}

		public static void AddHandler(BaseLoggerListener baseLoggerListener)
		{
			LoggerListeners.Add(baseLoggerListener);
		}

		public static void RemoveAllHandlers<T>() where T : BaseLoggerListener
		{
			// Matching uses the exact type, so listeners of derived types are kept.
			LoggerListeners.RemoveAll(x => x.GetType() == typeof(T));
		}

		public static void Trace(string message)
		{
			WriteLogMessage(listener => listener.Trace(message));
		}

		public static void Trace(params string[] parts)
		{
			// The parts are joined and passed as a plain message, so braces in them are never
			// treated as format items.
			string message = string.Concat(parts);
			WriteLogMessage(listener => listener.Trace(message));
		}

		public static void Trace(string message, params object[] args)
		{
			WriteLogMessage(listener => listener.Trace(message, args));
		}

		public static void Error(string message, params object[] args)
		{
			WriteLogMessage(listener => listener.Fault(message, args));
		}

		public static void Error(string message, Exception exception)
		{
			WriteLogMessage(listener => listener.Fault(message, exception));
		}

		private static void WriteLogMessage(Action<BaseLoggerListener> logAction)
		{
			if (!IsEnabled)
			{
				return;
			}

			// The list is static and unguarded, so adding or removing handlers while a message is
			// being written throws from the enumerator.
			foreach (BaseLoggerListener listener in LoggerListeners)
			{
				logAction.Invoke(listener);
			}
		}
	}
}
namespace Backend.UserApi
{
	public static class StringExtension
	{
		private static readonly Dictionary<string, string> SecuredStrings = new Dictionary<string, string>();

		internal static string MakeInsensitive(this string input, SecureLevel secureLevel)
		{
			string encrypt = Encrypt(input, secureLevel);
			// The first masking of a given input is the one remembered. A later call with a
			// different SecureLevel returns the new mask but leaves the stored one unchanged. The
			// dictionary is static and shared by every request, so it is used under its lock.
			lock (SecuredStrings)
			{
				if (!SecuredStrings.ContainsKey(input))
				{
					SecuredStrings.Add(input, encrypt);
				}
			}
			return encrypt;
		}

		internal static string PreventSensitivity(this string input)
		{
			lock (SecuredStrings)
			{
				foreach (KeyValuePair<string, string> securedString in SecuredStrings)
				{
					// Entries whose mask equals the input, such as SecureLevel.None, are skipped.
					// Replacements apply in dictionary order, so a key that contains another key may
					// be masked only in part.
					if (input.Contains(securedString.Key) && !securedString.Key.Equals(securedString.Value, StringComparison.Ordinal))
					{
						input = input.Replace(securedString.Key, securedString.Value);
					}
				}
			}

			return input;
		}

		private static string Encrypt(string input, SecureLevel secureLevel)
		{
			switch (secureLevel)
			{
				case SecureLevel.None:
					return input;
				case SecureLevel.Weak:
					// The count of leading characters masked is truncated. For example, a length
					// of 10 masks 2 at Weak, 5 at Medium, 7 at Strong and all 10 at Absolute.
					// Inputs under 4 characters are unchanged at Weak.
					var x = (int)(input.Length * 0.25);
					return Replace(input, x);
				case SecureLevel.Medium:
					var x1 = (int)(input.Length * 0.5);
					return Replace(input, x1);
				case SecureLevel.Strong:
					var x2 = (int)(input.Length * 0.75);
					return Replace(input, x2);
				case SecureLevel.Absolute:
					var x3 = input.Length;
					return Replace(input, x3);
				default:
					return input;
			}
		}
		
		/// <summary>
		/// The length must not exceed input.Length, which every caller in Encrypt satisfies because
		/// their factor is at most 1.
		/// </summary>
		private static string Replace(string input, int length)
		{
			char[] charInput = input.ToCharArray();
			for (int i = 0; i < length; i++)
			{
				charInput[i] = '*';
			}
			return new string(charInput);
		}
	}
}
namespace Backend.UserApi.RemoteFiles
{
	internal static class PathHelper
	{
        public static Uri CreateRemoteFileUri(Carrier carrier, ProvidedServer server, string fileName, string fileHash)
		{
            // Name, id, file name and hash are concatenated unescaped, so characters such as '/'
            // or '?' in them change the path or the query.
            return new Uri("https://api-" + server.Name + ".vpn-backend.example/storage/project/" + carrier.Id + "/files/" + fileName + "/" + fileHash);
		}
	}
}
namespace Backend.UserApi.Responses
{
	[DataContract]
	public abstract class BaseResponse
	{
		public bool IsSuccess { get; private set; }
        
        [DataMember(Name = "error")]
		public string Error { get; private set; }

        [DataMember(Name = "result")]
		public string RawResult { get; internal set; }

		public ResponseResult Result { get; internal set; }

		public Exception Exception { get; internal set; }

		internal BaseResponse SetError(string errorMessage = null)
		{
			IsSuccess = false;
		    Error = errorMessage;
			return this;
		}

		internal BaseResponse SetResult(string rawResult, ResponseResult responseResult)
		{
			RawResult = rawResult;
			Result = responseResult;
			return this;
		}

		/// <summary>
		/// The serializer does not run constructors, so this callback is what starts every parsed
		/// reply as successful. SetError is the only thing that turns IsSuccess off afterwards.
		/// </summary>
		[OnDeserializing]
		internal void OnDeserializing(StreamingContext ctx)
		{
			IsSuccess = true;
		}
	}
}
namespace Backend.UserApi.Responses
{
	public class BypassDomainsResponse : BaseResponse
	{
		internal BypassDomainsResponse(List<string> domains)
		{
			Domains = domains;
		}

		public IList<string> Domains { get; private set; }
	}
}
namespace Backend.UserApi.Responses
{
	[DataContract]
	public class ConfigResponse : BaseResponse
	{
		public Dictionary<string, string> Config { get; private set; }

        [OnDeserializing]
        internal void Initialize(StreamingContext ctx)
        {
            // Replies of this type may have no "result" field, so a default of "OK" is set before
            // reading. A "result" present in the JSON overwrites it.
            RawResult = "OK";
            // The serializer skips constructors, so collections that no data member fills must be
            // created here or they would stay null.
            Config = new Dictionary<string, string>();
        }
	}
}
namespace Backend.UserApi.Responses
{
	[DataContract]
	public class CountersResponse : BaseResponse
	{
		internal CountersResponse()
		{
		}

		[DataMember(Name = "rx")]
		public long Rx { get; internal set; }

		[DataMember(Name = "tx")]
		public long Tx { get; internal set; }
	}
}
namespace Backend.UserApi.Responses
{
	[DataContract]
	public class CredentialsResponse : BaseResponse
	{
		internal CredentialsResponse()
		{
		}

		[DataMember(Name = "ip")]
		public string Ip { get; internal set; }

		[DataMember(Name = "port")]
		public string Port { get; internal set; }

		[DataMember(Name = "username")]
		public string UserName { get; internal set; }

		[DataMember(Name = "password")]
		public string Password { get; internal set; }

		[DataMember(Name = "country")]
		public string Country { get; internal set; }

		[DataMember(Name = "name")]
		public string Name { get; internal set; }
 
		[DataMember(Name = "cert")]
		public bool Cert { get; internal set; }

		[DataMember(Name = "openvpn_cert")]
		public string OpenVpnCertificate { get; internal set; }

		[DataMember(Name = "hydra_cert")]
		public string HydraCertificate { get; internal set; }

		[DataMember(Name = "protocol")]
		internal string Protocol { get; set; }

		public ProtocolType ProtocolType { get; internal set; }
	}
}
namespace Backend.UserApi.Responses
{
	[DataContract]
	public class CurrentResponse : BaseResponse
	{
		internal CurrentResponse()
		{
		}

		[DataMember(Name = "subscriber")]
		public Subscriber Subscriber { get; set; }
		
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
namespace Backend.UserApi.Responses
{
	[DataContract]
	public class FeedbackResponse : BaseResponse
	{
		internal FeedbackResponse()
		{
		}
	}
}
namespace Backend.UserApi.Responses
{
	public class IsVpnResponse : BaseResponse
	{
		internal IsVpnResponse()
		{
		}

		public bool IsConnected { get; internal set; }
	}
}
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
namespace Backend.UserApi.Responses
{
	public class LogoutResponse : BaseResponse
	{
		internal LogoutResponse()
		{
		}
	}
}
namespace Backend.UserApi.Responses
{
	public class NetworkRulesResponse : BaseResponse
	{
		public string Rules { get; internal set; }
	}
}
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
namespace Backend.UserApi.Responses
{
	[DataContract]
	public class RemainingTrafficResponse : BaseResponse
	{
		internal RemainingTrafficResponse()
		{
		}

		public bool IsUnlimited { get; internal set; }

		[DataMember(Name = "traffic_start")]
		public long TrafficStart { get; internal set; }

		[DataMember(Name = "traffic_limit")]
		public long TrafficLimit { get; internal set; }

		[DataMember(Name = "traffic_used")]
		public long TrafficUsed { get; internal set; }

		[DataMember(Name = "traffic_remaining")]
		public long TrafficRemaining { get; internal set; }
	}
}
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
namespace Backend.UserApi.Responses
{
	public class VerifyResponse : BaseResponse
	{
		internal VerifyResponse()
		{
		}
	}
}
