namespace Backend.UserApi.Model.Network
{
    /// <summary>
    /// A rule that applies to all network
    /// </summary>
    public sealed class DefaultNetworkRule : NetworkRuleBase
    {
        public DefaultNetworkRule(bool enabled)
        {
            // The value is immutable once constructed.
            Enabled = enabled;
        }

        #region Overrides of NetworkRuleBase

        /// <summary>
        /// The Default rule covers NetworkType.All, unlike the per-type rules.
        /// </summary>
        public override NetworkType NetworkType => NetworkType.All;

        public override bool Enabled { get; }

        #endregion
    }
}
