using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
namespace Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response
{
    /// <summary>
    /// Represents response message for EventStatus command
    /// </summary>
    [DataContract]
    public sealed class EventStatusResponseMessage: AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// statusList is stored by reference; ErrorDetails defaults to an empty string, not null,
        /// on success.
        /// </summary>
        public EventStatusResponseMessage(List<RCCTEventParametersInfo> statusList,  bool hasError = false, string errorDetails = "")
        {
            this.ParameterList = statusList;
            this.HasError = hasError;
            this.ErrorDetails = errorDetails;
        }
        /// <summary>
        /// Gets the event status list
        /// </summary>
        [DataMember]
        public List<RCCTEventParametersInfo> ParameterList { get; private set; }
        /// <summary>
        /// Gets the error details when fails to call the command
        /// </summary>
        [DataMember]
        public string ErrorDetails { get; private set; }
        /// <summary>
        /// Gets the flag to notify if there is any error while execution
        /// </summary>
        [DataMember]
        public bool HasError { get; private set; }
         
        
    }
}
