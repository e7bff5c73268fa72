using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Response
{
    /// <summary>
    /// Represents dtm response message for ReadCoefficient
    /// </summary>
    [DataContract]
    public sealed class ReadCoefficientDtmResponseMessage : AdvancedFunctionDtmResponseMessage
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
        /// Gets whether advanced coefficient is available on device or not
        /// </summary>
        [DataMember]
        public bool HasCoefficient { get; private set; }
        /// <summary>
        /// hasCoefficient is required; the error fields default to success and a null
        /// ErrorInformation.
        /// </summary>
        public ReadCoefficientDtmResponseMessage(bool hasCoefficient,bool hasError = false,
            ErrorInformation errInfo = null)
        {
            HasCoefficient = hasCoefficient;
            HasError = hasError;
            ErrorInformation = errInfo;
        }
    }
}
