namespace Backend.UserApi.Model.Network
{
    /// <summary>
    /// An abstract class that represent a single Network Rule regardless of type
    /// </summary>
    public abstract class NetworkRuleBase
    {
        /// <summary>
        /// The internal constructor stops outside assemblies from adding rule types.
        /// </summary>
        internal NetworkRuleBase()
        {
        }

        public abstract NetworkType NetworkType { get; }

        public abstract bool Enabled { get; }
    }
}
