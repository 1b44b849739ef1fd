/*
 * Remote-config application section: support addresses, the current version and download link,
 * their "_debug" counterparts, and a purchase page link.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.RemoteConfig
{
    [DataContract]
    internal class Application
    {
        [DataMember(Name = "support")]
        internal List<string> SupportEmails { get; set; }

        [DataMember(Name = "current_version")]
        internal string CurrentVersion { get; set; }

        [DataMember(Name = "download_url")]
        internal string DownloadUrl { get; set; }

        /// <summary>
        /// The "_debug" fields form a second version and download link pair next to the release
        /// pair above.
        /// </summary>
        [DataMember(Name = "current_version_debug")]
        internal string CurrentVersionDebug { get; set; }

        [DataMember(Name = "download_url_debug")]
        internal string DownloadUrlDebug { get; set; }

        [DataMember(Name = "purchase_page_url")]
        internal string PurchasePageUrl { get; set; }
    }
}
