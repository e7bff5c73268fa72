using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Common
{
    /// <summary>
    /// Define GetDtmOnlineStateResponseMessage response object
    /// </summary>
    [DataContract]
    public class GetDtmOnlineStateResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Gets the value of online state
        /// </summary>
        [DataMember(IsRequired = true)]
        private DtmOnlineState dtmOnlineState;

        /// <summary>
        /// Gets or sets whether the DTM device is online or offline
        /// </summary>
        public DtmOnlineState OnlineState
        {
            // The state lives in a private field marked as a required data member, so it is
            // serialized directly and has no setter; it can only be set through the constructor.
            get { return dtmOnlineState; }
        }

        /// <summary>
        /// Initializes a new GetDtmOnlineStateResponseMessage instance by online state
        /// </summary>
        /// <param name="onlineState">the online state of DTM</param>
        /// <param name="hasError">has error or not</param>
        /// <param name="errInfo">error information</param>
        public GetDtmOnlineStateResponseMessage(DtmOnlineState onlineState, bool hasError = false, ErrorInformation errInfo = null)
        {
            // Assigning the field directly is required because OnlineState is get-only.
            this.dtmOnlineState = onlineState;
            this.HasError = hasError;
            this.ErrorInformation = errInfo;
        }

        /// <summary>
        /// Gets or sets the flag of whether has error
        /// </summary>
        [DataMember]
        public bool HasError { get; private set; }

        
        /// <summary>
        /// Gets or sets the error information
        /// </summary>
        [DataMember]
        public ErrorInformation ErrorInformation { get; private set; }

    }
}
