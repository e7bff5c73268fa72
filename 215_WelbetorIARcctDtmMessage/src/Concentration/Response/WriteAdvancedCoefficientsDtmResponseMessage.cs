using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Response
{
    /// <summary>
    /// Represents dtm response message for Write Advanced Coefficients
    /// </summary>
    [DataContract]
    public sealed class WriteAdvancedCoefficientsDtmResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Gets whether there is error in executing the request or not
        /// </summary>
        [DataMember]
        public bool HasError { get; private set; }

        /// <summary>
        /// Gets the error detail of the failed executed request
        /// </summary>
        [DataMember]
        public ErrorInformation ErrorInformation { get; private set; }
        /// <summary>
        /// Note the parameter order: error info first, then the flag, the reverse of sibling
        /// responses.
        /// </summary>
        public WriteAdvancedCoefficientsDtmResponseMessage(ErrorInformation errorInfo = null, bool hasError = false)
        {
            this.ErrorInformation = errorInfo;
            this.HasError = hasError;
        }
    }
}
