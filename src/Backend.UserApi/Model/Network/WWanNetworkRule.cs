/*
 * A network rule for WWAN connections that carries only an on/off flag, set once in the
 * constructor.
 */
namespace Backend.UserApi.Model.Network
{
    public sealed class WWanNetworkRule : NetworkRuleBase
    {
        public WWanNetworkRule(bool enabled)
        {
            Enabled = enabled;
        }

        #region Overrides of NetworkRuleBase

        public override NetworkType NetworkType => NetworkType.WWan;

        public override bool Enabled { get; }

        #endregion
    }
}
