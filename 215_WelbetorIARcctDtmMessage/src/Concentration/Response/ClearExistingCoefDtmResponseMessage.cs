/*
 * Data-contract response with an error flag and an ErrorInformation object, both set once at
 * construction through private setters.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Response
{
    #region ClearExistingCoefDtmResponseMessage
    [DataContract]
    public class ClearExistingCoefDtmResponseMessage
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
        /// Both parameters are optional, so a bare new instance means no error and null
        /// information. The order is errorInfo first, unlike ReadSIOnlyDtmResponseMessage, which
        /// takes the flag before the info. Nothing links the two, so HasError true with null info
        /// is possible.
        /// </summary>
        public ClearExistingCoefDtmResponseMessage(ErrorInformation errorInfo = null, bool hasError = false)
        {
            this.HasError = hasError;
            this.ErrorInformation = errorInfo;
        }
    }
    #endregion
}
