namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Message that is sent from DtmFunctionControl to DtmFramework to release a connection
    /// </summary>
    [DataContract]
    public sealed class DisconnectRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisconnectRequestMessage"/> class.
        /// </summary>
        /// <param name="abortPendingTransactions">
        /// A value indicating whether pending transactions should be aborted.
        /// <c>True</c> to abort pending transactions, otherwise <c>False</c>.
        /// </param>
        public DisconnectRequestMessage(bool abortPendingTransactions = false)
        {
            // The default false lets pending transactions finish before the connection is
            // released.
            this.AbortPendingTransactions = abortPendingTransactions;
        }

        /// <summary>
        /// Gets a value indicating whether pending transactions should be aborted.
        /// </summary>
        [DataMember]
        public bool AbortPendingTransactions { get; private set; }
    }
}
