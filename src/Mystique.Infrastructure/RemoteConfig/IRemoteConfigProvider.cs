using System;
using System.Collections.Generic;

namespace Mystique.Infrastructure.RemoteConfig
{
    public interface IRemoteConfigProvider
    {
        IList<string> SupportEmailAddresses { get; }

        Uri PurchasePageUrl { get; }

        string CurrentVersion { get; }

        Uri DownloadUrl { get; }

        void FillSupportEmails(IList<string> supportEmails);

        void SetPurchasePageUrl(Uri purchasePageUrl);

        void SetDownloadUrl(Uri downloadUrl);

        void SetCurrentVersion(string currentVersion);
    }
}
