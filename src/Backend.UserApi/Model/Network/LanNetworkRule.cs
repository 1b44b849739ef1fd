/*
 * A network rule for LAN connections that carries only an on/off flag, set once in the
 * constructor.
 */
namespace Backend.UserApi.Model.Network
{
    public sealed class LanNetworkRule : NetworkRuleBase
    {
        public LanNetworkRule(bool enabled)
        {
            Enabled = enabled;
        }

        #region Overrides of NetworkRuleBase

        public override NetworkType NetworkType => NetworkType.Lan;

        public override bool Enabled { get; }

        #endregion
    }
}
