using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.DtmMessages
{
    // Data transfer object for communication error information
    [DataContract]
    public class CommunicationErrorData
    {
        /// <summary>
        /// IsCommunicationError and CommunicationErrorMessage are the data members sent in the
        /// message; they are set together here.
        /// </summary>
        public CommunicationErrorData(bool isCommunicationError, string errorMsg = "")
        {
            IsCommunicationError = isCommunicationError;
            CommunicationErrorMessage = errorMsg;
        }
        [DataMember]
        public bool IsCommunicationError { get; set; }
        [DataMember]
        public string CommunicationErrorMessage { get; set; }
    }

    /// <summary>
    /// Message to go Online
    /// </summary>
    [DataContract]
    public sealed class GoOnlineRequestMessage : DtmRequestMessage
    {
    }

    /// <summary>
    /// Response message for go online, which tells if the go online was successful or not.
    /// </summary>
    [DataContract]
    public sealed class GoOnlineResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// True when going online succeeded; this is the only serialized member of the response.
        /// </summary>
        [DataMember]
        public bool Result;

        public GoOnlineResponseMessage(bool result)
        {
            this.Result = result;
        }
    }
}
