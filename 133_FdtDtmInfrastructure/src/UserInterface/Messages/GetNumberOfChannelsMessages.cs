namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request message that is sent from DtmFunctionControl to DtmFramework to get the number of I/O channels
    /// </summary>
    [DataContract]
    public sealed class GetNumberOfChannelsRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetNumberOfChannelsRequestMessage"/> class.
        /// </summary>
        public GetNumberOfChannelsRequestMessage()
        {
        }
    }

    /// <summary>
    /// Response message that is sent from DtmFramework to DtmFunctionControl containing the number of IO channels
    /// </summary>
    [DataContract]
    public sealed class GetNumberOfChannelsResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetNumberOfChannelsResponseMessage"/> class.
        /// </summary>
        /// <param name="newNumberOfChannels">
        /// The number of channels.
        /// </param>
        public GetNumberOfChannelsResponseMessage(int newNumberOfChannels)
        {
            // The count is stored without checking, so zero or negative values are passed on as
            // given.
            this.NewNumberOfChannels = newNumberOfChannels;
        }

        /// <summary>
        /// Gets the number of IO channels
        /// </summary>
        [DataMember]
        public int NewNumberOfChannels { get; private set; }
    }

    /// <summary>
    /// Event message that is sent from DtmFramework to DtmFunctionControl providing information about
    /// the changed total number of I/O channels
    /// </summary>
    [DataContract]
    public sealed class NumberOfChannelsChangedEventMessage : DtmEventMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NumberOfChannelsChangedEventMessage"/> class.
        /// </summary>
        /// <param name="newNumberOfChannels">
        /// The new number of channels.
        /// </param>
        public NumberOfChannelsChangedEventMessage(int newNumberOfChannels)
        {
            // This event is pushed when the total changes, while the response of the same shape
            // answers a request.
            this.NewNumberOfChannels = newNumberOfChannels;
        }

        /// <summary>
        /// Gets the new number of IO channels.
        /// </summary>
        [DataMember]
        public int NewNumberOfChannels { get; private set; }
    }
}
