namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Message that is sent from DtmFunctionControl to DtmFramework to establish a connection
    /// </summary>
    [DataContract]
    public sealed class ConnectRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectRequestMessage"/> class. 
        /// </summary>
        public ConnectRequestMessage()
        {
        }
    }
}
