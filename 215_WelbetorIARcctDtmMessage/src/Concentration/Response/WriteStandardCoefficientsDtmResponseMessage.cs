using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Response
{
    /// <summary>
    /// FuncId15004 WriteStandardCoefficientsDtmResponse
    /// </summary>
    [DataContract]
    public class WriteStandardCoefficientsDtmResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Gets or sets the flag of exception
        /// </summary>
        [DataMember]
        public bool HasError { get; private set; }

        /// <summary>
        /// Gets or sets the error information
        /// </summary>
        [DataMember]
        public ErrorInformation ErrorInformation { get; private set; }

        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="errorInfo"></param>
        public WriteStandardCoefficientsDtmResponseMessage(ErrorInformation errorInfo = null, bool hasError = false)
        {
            // As with the unit write response, the error object comes before the flag, so
            // positional callers must match this order.
            this.ErrorInformation = errorInfo;
            this.HasError = hasError;
        }
    }
}
