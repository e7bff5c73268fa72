namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response message that is sent from DtmFunctionControl to DtmFramework to cancel the connection procedure
    /// </summary>
    [DataContract]
    public sealed class CancelConnectRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CancelConnectRequestMessage"/> class.
        /// </summary>
        public CancelConnectRequestMessage()
        {
        }
    }
}
