/*
 * Holds remote configuration values that callers push in: support emails are appended to a list
 * that is never replaced, and the purchase URL, download URL and current version are set through
 * setter methods. Nothing is loaded here, so every value stays at its default until a setter runs.
 */
using System;
using System.Collections.Generic;

namespace Mystique.Infrastructure.RemoteConfig
{
    public class RemoteConfigProvider : IRemoteConfigProvider
    {
        public RemoteConfigProvider()
        {
            this.SupportEmailAddresses = new List<string>();
        }

        /// <summary>
        /// Created in the constructor and never reassigned, so readers can enumerate it without a
        /// null check.
        /// </summary>
        public IList<string> SupportEmailAddresses { get; }

        public Uri PurchasePageUrl { get; private set; }

        public string CurrentVersion { get; private set; }

        public Uri DownloadUrl { get; private set; }

        /// <summary>
        /// Appends without clearing or removing duplicates, so calling it twice with the same list
        /// doubles the entries; a null argument is ignored.
        /// </summary>
        public void FillSupportEmails(IList<string> supportEmails)
        {
            if (supportEmails == null)
            {
                return;
            }

            foreach (var email in supportEmails)
            {
                this.SupportEmailAddresses.Add(email);
            }
        }

        public void SetPurchasePageUrl(Uri purchasePageUrl)
        {
            this.PurchasePageUrl = purchasePageUrl;
        }

        public void SetDownloadUrl(Uri downloadUrl)
        {
            this.DownloadUrl = downloadUrl;
        }

        public void SetCurrentVersion(string currentVersion)
        {
            this.CurrentVersion = currentVersion;
        }
    }
}
