/*
 * A Wi-Fi network rule that holds the SsIds and BssIds lists alongside its on/off flag, all set
 * once in the constructor.
 */
using System.Collections.Generic;

namespace Backend.UserApi.Model.Network
{
    public sealed class WifiNetworkRule : NetworkRuleBase
    {
        public WifiNetworkRule(IList<string> ssids, IList<string> bssIds, bool enabled)
        {
            // The lists are stored as passed, not copied, so later changes the caller makes to
            // them show through here.
            SsIds = ssids;
            BssIds = bssIds;
            Enabled = enabled;
        }

        public IList<string> SsIds { get; }

        public IList<string> BssIds { get; }

        #region Overrides of NetworkRuleBase

        public override NetworkType NetworkType => NetworkType.Wifi;

        public override bool Enabled { get; }

        #endregion
    }
}
