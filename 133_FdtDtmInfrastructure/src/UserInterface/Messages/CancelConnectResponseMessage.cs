namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response message that is sent from DtmFramework to DtmFunctionControl when the connection is aborted
    /// </summary>
    [DataContract]
    public sealed class CancelConnectResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CancelConnectResponseMessage"/> class.
        /// </summary>
        public CancelConnectResponseMessage()
        {
        }
    }
}
