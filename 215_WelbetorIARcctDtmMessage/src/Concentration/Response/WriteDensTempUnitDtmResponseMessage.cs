using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Response
{
    /// <summary>
    /// Represents dtm response message for write Density and Temparature
    /// </summary>
    [DataContract]
    public  class WriteDensTempUnitDtmResponseMessage : AdvancedFunctionDtmResponseMessage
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
        /// Error info comes first and the flag second, the same order as the advanced coefficients
        /// response.
        /// </summary>
        public WriteDensTempUnitDtmResponseMessage(ErrorInformation errorInfo = null, bool hasError = false)
        {
            this.ErrorInformation = errorInfo;
            this.HasError = hasError;
        }
    }
}
