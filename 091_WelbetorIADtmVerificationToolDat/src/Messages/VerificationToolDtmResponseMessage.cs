using System.Runtime.Serialization;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;

namespace Welbetor.IA.Dtm.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Verification command response message of dtm
    /// </summary>
    [DataContract]
    [KnownType(typeof(VerificationToolResponseMessage))]
    [KnownType(typeof(AdvanceFunctionResponseMessage))]
    public class VerificationToolDtmResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        #region [Constructor]
        /// <summary>
        /// VerificationToolDtmResponseMessage Constructor initial class
        /// </summary>
        public VerificationToolDtmResponseMessage()
        {

        }

        /// <summary>
        /// VerificationToolDtmResponseMessage Constructor initial class
        /// </summary>
        /// <param name="message">Advance function "verification command response" message of UI</param>
        public VerificationToolDtmResponseMessage(AdvanceFunctionResponseMessage message)
        {
            // The parameterless constructor leaves Message null, which the serializer accepts
            // because the member is not required; KnownType lets a VerificationToolResponseMessage
            // be carried here under the base type.
            Message = message;
        }
        #endregion

        #region [Public properties]
        /// <summary>
        /// Advance function "verification command response" message of UI
        /// </summary>
        [DataMember(IsRequired = false)]
        public AdvanceFunctionResponseMessage Message { get; set; }
        #endregion
    }
}
