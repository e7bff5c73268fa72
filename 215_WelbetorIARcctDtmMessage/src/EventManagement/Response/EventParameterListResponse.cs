using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response
{
    /// <summary>
    /// Represents response message for EventParameterListRequest command
    /// </summary>
    [DataContract]
    public sealed class EventParameterListResponse : AdvancedFunctionDtmResponseMessage
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="hasError"></param>
        /// <param name="errorDetails"></param>
        public EventParameterListResponse(List<RCCTEventParametersInfo> parameters,bool hasError = false, string errorDetails = "")
        {
            // The list reference is stored as given, not copied, so later changes to the caller's
            // list show up here before serialization.
            this.ParameterList = parameters;
            // Defaults to no error with an empty, non-null ErrorDetails string.
            this.HasError = hasError;
            this.ErrorDetails = errorDetails;
        }

        /// <summary>
        /// Gets the event parameter list
        /// </summary>
        [DataMember]
        public List<RCCTEventParametersInfo> ParameterList { get; private set; }
        /// <summary>
        /// Gets the error details when fails to call the command
        /// </summary>
        [DataMember]
        public string ErrorDetails { get; set; }
        /// <summary>
        /// Gets the flag to notify if there is any error while execution
        /// </summary>
        [DataMember]
        public bool HasError { get; set; }
                          
    }
}
