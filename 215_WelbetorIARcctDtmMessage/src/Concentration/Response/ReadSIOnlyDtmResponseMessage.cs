/*
 * Sealed response carrying the IsSIOnly flag plus an error flag and ErrorInformation, all fixed at
 * construction through private setters.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Response
{
    #region ReadSIOnlyDtmResponseMessage
    [DataContract]
    public sealed class ReadSIOnlyDtmResponseMessage
        : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Gets the flag
        /// </summary>
        [DataMember]
        public bool IsSIOnly { get; private set; }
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
        /// Only isSIOnly is required; omitting the rest gives HasError false and ErrorInformation
        /// null. Nothing ties the flag to the info, so HasError true with null ErrorInformation is
        /// possible.
        /// </summary>
        public ReadSIOnlyDtmResponseMessage(bool isSIOnly, bool hasError = false, ErrorInformation errorInfo = null)
        {
            this.IsSIOnly = isSIOnly;
            this.HasError = hasError;
            this.ErrorInformation = errorInfo;
        }
    }
    #endregion
}
