namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Message that is sent from DtmFramework to DtmFunctionControl to signal the connection progress
    /// </summary>
    [DataContract]
    public sealed class ConnectionProgressEventMessage : DtmEventMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionProgressEventMessage"/> class.
        /// </summary>
        /// <param name="progressInfo">
        /// The current progress information.
        /// </param>
        public ConnectionProgressEventMessage(ProgressInfo progressInfo)
        {
            // The progress info is serialised as a data member, so ProgressInfo must itself be
            // serialisable.
            this.ProgressInfo = progressInfo;
        }

        /// <summary>
        /// Gets the progress information
        /// </summary>
        [DataMember]
        public ProgressInfo ProgressInfo { get; private set; }
    }
}
