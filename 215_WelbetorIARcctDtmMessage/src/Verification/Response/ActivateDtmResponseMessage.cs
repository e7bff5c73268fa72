using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// Represents response message for ActivateDtmResponseMessage command
    /// </summary>
    [DataContract]
    public class ActivateDtmResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// field to represent that device is active or not
        /// </summary>
        [DataMember]
        public bool IsActivated { get; private set; }

        /// <summary>
        /// field to  notify dtm if any error during check code operation occurs or not
        /// </summary>
        [DataMember]
        public ErrorInformation ErrorInformation { get; private set; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isActivated"></param>
        /// <param name="errorInfo"></param>
        public ActivateDtmResponseMessage(bool isActivated, ErrorInformation errorInfo)
        {
            // Both values are fixed here; the private setters mean only deserialization can change
            // them afterwards.
            IsActivated = isActivated;
            // errorInfo has no default, so callers must pass null explicitly when activation
            // succeeds.
            ErrorInformation = errorInfo;
        }
    }
}
