/*
 * Sealed response with a settable error flag and free-text error details.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response
{
    [DataContract]
    public sealed class EventParametersWriteResponse
        : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// The parameterless form leaves HasError false and ErrorDetails null.
        /// </summary>
        public EventParametersWriteResponse()
        {
        }

        /// <summary>
        /// ErrorDetails is not set here, so it stays null unless assigned afterwards.
        /// </summary>
        public EventParametersWriteResponse(bool hasError)
        {
            this.HasError = hasError;
        }

        [DataMember]
        public string ErrorDetails { get; set; }

        [DataMember]
        public bool HasError { get; set; }
    }
}
