namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request message that is sent from DtmFunctionControl to DtmFramework to get the DTM category
    /// </summary>
    [DataContract]
    public sealed class GetDtmCategoryRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDtmCategoryRequestMessage"/> class.
        /// </summary>
        public GetDtmCategoryRequestMessage()
        {
        }
    }

    /// <summary>
    /// Response message that is sent from DtmFramework to DtmFunctionControl containing the DTM category
    /// </summary>
    [DataContract]
    public sealed class GetDtmCategoryResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDtmCategoryResponseMessage"/> class.
        /// </summary>
        /// <param name="dtmCategory">
        /// The DTM's category
        /// </param>
        public GetDtmCategoryResponseMessage(DtmCategory dtmCategory)
        {
            // The category is passed through as given and serialised as a data member.
            this.DtmCategory = dtmCategory;
        }

        /// <summary>
        /// Gets the DTM's category
        /// </summary>
        [DataMember]
        public DtmCategory DtmCategory { get; private set; }
    }

    /// <summary>
    /// Event message that is sent from DtmFramework to DtmFunctionControl providing information about
    /// the new DTM category
    /// </summary>
    [DataContract]
    public sealed class GetDtmCategoryEventMessage : DtmEventMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDtmCategoryEventMessage"/> class.
        /// </summary>
        /// <param name="dtmCategory">
        /// The DTM's category.
        /// </param>
        public GetDtmCategoryEventMessage(DtmCategory dtmCategory)
        {
            // This event reports a category change pushed by the framework, whereas the response
            // answers a request.
            this.DtmCategory = dtmCategory;
        }

        /// <summary>
        /// Gets the DTM's category
        /// </summary>
        [DataMember]
        public DtmCategory DtmCategory { get; private set; }
    }
}
