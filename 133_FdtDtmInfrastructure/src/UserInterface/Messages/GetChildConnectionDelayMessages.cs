namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request message that is sent from DtmFunctionControl to DtmFramework to get the delay that
    /// has to be taken when establishing a connection at a child DTM.
    /// </summary>
    [DataContract]
    public sealed class GetChildConnectionDelayRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetChildConnectionDelayRequestMessage"/> class.
        /// </summary>
        public GetChildConnectionDelayRequestMessage()
        {
        }
    }

    /// <summary>
    /// Response message that is sent from DtmFramework to DtmFunctionControl containing the delay that
    /// has to be taken when establishing a connection at a child DTM
    /// </summary>
    [DataContract]
    public sealed class GetChildConnectionDelayResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetChildConnectionDelayResponseMessage"/> class.
        /// </summary>
        /// <param name="delaySeconds">
        /// The delay that has to be taken before establishing a connection at a child DTM in [s]
        /// </param>
        public GetChildConnectionDelayResponseMessage(int delaySeconds)
        {
            // The value is whole seconds and is stored without a range check, so zero or negative
            // values pass through as given.
            this.DelaySeconds = delaySeconds;
        }

        /// <summary>
        /// Gets the delay that has to be taken before establishing a connection at a child DTM in [s]
        /// </summary>
        [DataMember]
        public int DelaySeconds { get; private set; }
    }
}
