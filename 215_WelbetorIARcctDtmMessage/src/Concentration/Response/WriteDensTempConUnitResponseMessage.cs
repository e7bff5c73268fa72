using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Response
{
    /// <summary>
    /// FuncId15005 WriteDensTempConUnitResponse
    /// </summary>
    [DataContract]
    public sealed class WriteDensTempConUnitResponseMessage : AdvancedFunctionDtmResponseMessage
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
        public WriteDensTempConUnitResponseMessage(ErrorInformation errorInfo = null, bool hasError = false)
        {
            // The parameter order puts the error object before the flag, the reverse of most
            // responses here, so positional calls must match this order.
            this.ErrorInformation = errorInfo;
            this.HasError = hasError;
        }
    }
}
