namespace Backend.UserApi.Model.Nodes
{
    public class OptimalLocationNode : VpnNode
    {
        public OptimalLocationNode()
        {
        }

        public OptimalLocationNode(Carrier carrier) : base(carrier)
        {
        }

        /// <summary>
        /// The server behind this node is chosen automatically, unlike the base default.
        /// </summary>
        public override bool IsAutomatic => true;

        /// <summary>
        /// This has an empty representation, unlike the other nodes, so there is no specific
        /// server.
        /// </summary>
        public override string ServerRepresentation => string.Empty;

        /// <summary>
        /// This is the only public way to replace a node's carrier.
        /// </summary>
        public void UpdateCarrier(Carrier carrier)
        {
            this.Carrier = carrier;
        }
    }
}
