/*
 * Exposes application settings as static string and Uri properties, with one ConfigurationSection
 * subclass for each named section of the application's configuration file. In each class, the
 * static constructor fetches its section once through ConfigurationManager.GetSection and stores
 * the instance in a private static Config property. Each public static getter forwards to a
 * private instance property, which reads the setting by attribute name through the
 * ConfigurationElement indexer. Settings are therefore read lazily on first use of a class and
 * kept for the life of the AppDomain.
 */
using System;
using System.Configuration;

namespace Mystique.Configuration
{
    /// <summary>
    /// Backs four string settings of the appleApp section; each getter returns the stored text as
    /// is, with no trimming or validation.
    /// </summary>
    public class AppleAppConfiguration : ConfigurationSection
    {
        public static string ServicesId
        {
            get { return Config.ServicesIdInternal; }
        }

        public static string PrivateKey
        {
            get { return Config.PrivateKeyInternal; }
        }

        public static string AppleTeamId
        {
            get { return Config.AppleTeamIdInternal; }
        }

        public static string KeyId
        {
            get { return Config.KeyIdInternal; }
        }

        /// <summary>
        /// Runs once, before the first access to any static member of this class, so the section
        /// lookup happens at most once; Config keeps the instance obtained here, and a later
        /// GetSection result is never picked up.
        /// </summary>
        static AppleAppConfiguration()
        {
            // The as cast yields null instead of throwing when the section is absent or registered
            // with another handler type; a null Config makes every public getter of this class
            // throw NullReferenceException.
            Config = ConfigurationManager.GetSection("appleApp") as AppleAppConfiguration;
        }

        /// <summary>
        /// Getter-only static property, so it can be assigned only in the static constructor above.
        /// </summary>
        private static AppleAppConfiguration Config { get; }

        /// <summary>
        /// The key passed to the indexer must match the name in the ConfigurationProperty attribute
        /// above it, or the lookup does not reach the declared property.
        /// </summary>
        [ConfigurationProperty("servicesId")]
        private string ServicesIdInternal => (string) this["servicesId"];

        [ConfigurationProperty("privateKey")]
        private string PrivateKeyInternal => (string) this["privateKey"];

        [ConfigurationProperty("appleTeamId")]
        private string AppleTeamIdInternal => (string) this["appleTeamId"];

        [ConfigurationProperty("keyId")] private string KeyIdInternal => (string) this["keyId"];
    }

    /// <summary>
    /// Backs the application section: a display name, a tracking id and the pipe name used for deep
    /// links, all returned as raw strings.
    /// </summary>
    public class ApplicationConfiguration : ConfigurationSection
    {
        public static string Name
        {
            get { return Config.NameInternal; }
        }

        public static string TrackingId
        {
            get { return Config.TrackingIdInternal; }
        }

        public static string DeepLinkPipeName
        {
            get { return Config.DeepLinkPipeNameInternal; }
        }

        /// <summary>
        /// Same once-per-AppDomain lookup as the other sections; a missing application section
        /// surfaces only when a getter is first called, as a NullReferenceException.
        /// </summary>
        static ApplicationConfiguration()
        {
            Config = ConfigurationManager.GetSection("application") as ApplicationConfiguration;
        }

        private static ApplicationConfiguration Config { get; }

        [ConfigurationProperty("name")]
        private string NameInternal => (string) this["name"];

        [ConfigurationProperty("trackingId")]
        private string TrackingIdInternal => (string) this["trackingId"];

        [ConfigurationProperty("deepLinkPipeName")]
        private string DeepLinkPipeNameInternal => (string) this["deepLinkPipeName"];
    }

    /// <summary>
    /// Backs the two string settings of the facebookApp section; values are returned exactly as
    /// stored.
    /// </summary>
    public class FacebookAppConfiguration : ConfigurationSection
    {
        public static string FacebookAppId
        {
            get { return Config.FacebookAppIdInternal; }
        }

        public static string FacebookAppSecret
        {
            get { return Config.FacebookAppSecretInternal; }
        }

        static FacebookAppConfiguration()
        {
            Config = ConfigurationManager.GetSection("facebookApp") as FacebookAppConfiguration;
        }

        private static FacebookAppConfiguration Config { get; }

        [ConfigurationProperty("facebookAppId")]
        private string FacebookAppIdInternal => (string) this["facebookAppId"];

        [ConfigurationProperty("facebookAppSecret")]
        private string FacebookAppSecretInternal => (string) this["facebookAppSecret"];
    }

    /// <summary>
    /// Backs the firebase section, where one setting is a string and the other is parsed into a Uri
    /// on every read.
    /// </summary>
    public class FirebaseConfiguration : ConfigurationSection
    {
        public static string AppKey
        {
            get { return Config.AppKeyInternal; }
        }

        public static Uri AuthCallbackUrl
        {
            get
            {
                // A null or empty attribute maps to a null Uri rather than an exception, so
                // callers must check for null. Any other text goes to the Uri(string) constructor,
                // which needs an absolute URI: a bare path such as /callback throws
                // UriFormatException. Each call builds a new Uri instance.
                return string.IsNullOrEmpty(Config.AuthCallbackUrlInternal)
                    ? null
                    : new Uri(Config.AuthCallbackUrlInternal);
            }
        }

        static FirebaseConfiguration()
        {
            Config = ConfigurationManager.GetSection("firebase") as FirebaseConfiguration;
        }

        private static FirebaseConfiguration Config { get; }

        [ConfigurationProperty("appKey")]
        private string AppKeyInternal => (string) this["appKey"];

        [ConfigurationProperty("authCallbackUrl")]
        private string AuthCallbackUrlInternal => (string) this["authCallbackUrl"];
    }

    /// <summary>
    /// Backs the googleApp section's client id and client secret as raw strings.
    /// </summary>
    public class GoogleAppConfiguration : ConfigurationSection
    {
        public static string GoogleClientId
        {
            get { return Config.GoogleClientIdInternal; }
        }

        public static string GoogleClientSecret
        {
            get { return Config.GoogleClientSecretInternal; }
        }

        static GoogleAppConfiguration()
        {
            Config = ConfigurationManager.GetSection("googleApp") as GoogleAppConfiguration;
        }

        private static GoogleAppConfiguration Config { get; }

        [ConfigurationProperty("googleClientId")]
        private string GoogleClientIdInternal => (string) this["googleClientId"];

        [ConfigurationProperty("googleClientSecret")]
        private string GoogleClientSecretInternal => (string) this["googleClientSecret"];
    }

    /// <summary>
    /// Backs the gprReporting section, whose only setting is exposed as a Uri.
    /// </summary>
    public class GprReportingConfiguration : ConfigurationSection
    {
        public static Uri ReportUrl
        {
            get
            {
                // Same rule as the firebase callback URL: null or empty gives a null Uri, and
                // otherwise the text must parse as an absolute URI or the getter throws
                // UriFormatException.
                return string.IsNullOrEmpty(Config.ReportUrlInternal)
                    ? null
                    : new Uri(Config.ReportUrlInternal);
            }
        }

        static GprReportingConfiguration()
        {
            Config = ConfigurationManager.GetSection("gprReporting") as GprReportingConfiguration;
        }

        private static GprReportingConfiguration Config { get; }

        [ConfigurationProperty("reportUrl")]
        private string ReportUrlInternal => (string) this["reportUrl"];
    }

    /// <summary>
    /// Backs the pangoauth section; four settings are returned as strings and one is parsed into a
    /// Uri.
    /// </summary>
    public class PangoAuthConfiguration : ConfigurationSection
    {
        public static string XProject
        {
            get { return Config.XProjectInternal; }
        }

        public static string Username
        {
            get { return Config.UsernameInternal; }
        }

        public static string Password
        {
            get { return Config.PasswordInternal; }
        }

        public static string Entitlement
        {
            get { return Config.EntitlementInternal; }
        }

        public static Uri EnvironmentBaseUri
        {
            // Unlike the other Uri getters, there is no empty check: a null value makes the Uri
            // constructor throw ArgumentNullException, and an empty or relative value throws
            // UriFormatException. The setting must therefore be present and absolute before first
            // use.
            get { return new Uri(Config.EnvironmentBaseUriInternal); }
        }

        static PangoAuthConfiguration()
        {
            Config = ConfigurationManager.GetSection("pangoauth") as PangoAuthConfiguration;
        }

        private static PangoAuthConfiguration Config { get; }

        /// <summary>
        /// Attribute names in this section are capitalised and one contains a hyphen; they must
        /// appear in the file with exactly this spelling and case.
        /// </summary>
        [ConfigurationProperty("X-Project")]
        private string XProjectInternal => (string) this["X-Project"];

        [ConfigurationProperty("Username")]
        private string UsernameInternal => (string) this["Username"];

        [ConfigurationProperty("Password")]
        private string PasswordInternal => (string) this["Password"];

        [ConfigurationProperty("EnvironmentBaseUri")]
        private string EnvironmentBaseUriInternal => (string) this["EnvironmentBaseUri"];

        [ConfigurationProperty("Entitlement")]
        private string EntitlementInternal => (string) this["Entitlement"];
    }

    /// <summary>
    /// Backs the twitterApp section's API key and secret as raw strings.
    /// </summary>
    public class TwitterAppConfiguration : ConfigurationSection
    {
        public static string TwitterApiKey
        {
            get { return Config.TwitterApiKeyInternal; }
        }

        public static string TwitterApiSecret
        {
            get { return Config.TwitterApiSecretInternal; }
        }

        static TwitterAppConfiguration()
        {
            Config = ConfigurationManager.GetSection("twitterApp") as TwitterAppConfiguration;
        }

        private static TwitterAppConfiguration Config { get; }

        [ConfigurationProperty("twitterApiKey")]
        private string TwitterApiKeyInternal => (string) this["twitterApiKey"];

        [ConfigurationProperty("twitterApiSecret")]
        private string TwitterApiSecretInternal => (string) this["twitterApiSecret"];
    }

    /// <summary>
    /// Backs the updateService section: two pipe names and a service name, each returned unchanged.
    /// </summary>
    public class UpdateServiceConfiguration : ConfigurationSection
    {
        public static string UpdateServicePipeName
        {
            get { return Config.UpdateServicePipeNameInternal; }
        }

        public static string UpdateServiceListenerPipeName
        {
            get { return Config.UpdateServiceListenerPipeNameInternal; }
        }

        public static string UpdateServiceName
        {
            get { return Config.UpdateServiceNameInternal; }
        }

        /// <summary>
        /// Looks up the updateService section once; if it is missing, all three getters throw
        /// NullReferenceException on use.
        /// </summary>
        static UpdateServiceConfiguration()
        {
            Config = ConfigurationManager.GetSection("updateService") as UpdateServiceConfiguration;
        }

        private static UpdateServiceConfiguration Config { get; }

        [ConfigurationProperty("updateServicePipeName")]
        private string UpdateServicePipeNameInternal => (string) this["updateServicePipeName"];

        [ConfigurationProperty("updateServiceListenerPipeName")]
        private string UpdateServiceListenerPipeNameInternal => (string) this["updateServiceListenerPipeName"];

        [ConfigurationProperty("updateServiceName")]
        private string UpdateServiceNameInternal => (string) this["updateServiceName"];
    }

    /// <summary>
    /// Backs the vpnSdk section: carrier id, backend address and service name. The backend address
    /// stays a string here and is not parsed as a Uri.
    /// </summary>
    public class VpnSdkConfiguration : ConfigurationSection
    {
        public static string CarrierId
        {
            get { return Config.CarrierIdInternal; }
        }

        public static string BackendAddress
        {
            get { return Config.BackendAddressInternal; }
        }

        public static string ServiceName
        {
            get { return Config.ServiceNameInternal; }
        }

        static VpnSdkConfiguration()
        {
            // Same lazy, single lookup as the other sections; a missing vpnSdk section leaves
            // Config null.
            Config = ConfigurationManager.GetSection("vpnSdk") as VpnSdkConfiguration;
        }

        private static VpnSdkConfiguration Config { get; }

        [ConfigurationProperty("carrierId")]
        private string CarrierIdInternal => (string) this["carrierId"];

        [ConfigurationProperty("backendAddress")]
        private string BackendAddressInternal => (string) this["backendAddress"];

        [ConfigurationProperty("serviceName")]
        private string ServiceNameInternal => (string) this["serviceName"];
    }
}
