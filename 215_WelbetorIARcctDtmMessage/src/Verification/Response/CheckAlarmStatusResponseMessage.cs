/*
 * Response with an error flag and ErrorInformation, both set once through private setters in the
 * constructor.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
	#region CheckAlarmStatusResponseMessage
	[DataContract]
	public class CheckAlarmStatusResponseMessage
		: AdvancedFunctionDtmResponseMessage
	{
        /// <summary>
        /// Gets has error
        /// </summary>
        [DataMember]
        public bool HasError { get; private set; }
        /// <summary>
        /// Gets error information
        /// </summary>
        [DataMember]
        public ErrorInformation ErrorInformation { get; private set; }

        /// <summary>
        /// Unlike ClearExistingCoefDtmResponseMessage, the error flag is required here and comes
        /// first. errorInfo defaults to null, so HasError true may arrive with no details.
        /// </summary>
        public CheckAlarmStatusResponseMessage(bool hasError, ErrorInformation errorInfo = null)
        {
            this.HasError = hasError;
            this.ErrorInformation = errorInfo;
        }
    }
	#endregion
}
