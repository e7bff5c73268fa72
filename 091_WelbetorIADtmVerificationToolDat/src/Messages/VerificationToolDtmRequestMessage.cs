using System;
using System.Runtime.Serialization;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;

namespace Welbetor.IA.Dtm.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Verification command request message of dtm
    /// </summary>
    [DataContract]
    [KnownType(typeof(VerificationToolRequestMessage))]
    [KnownType(typeof(AdvanceFunctionRequestMessage))]
    public class VerificationToolDtmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        #region [Constructor]

        /// <summary>
        /// VerificationToolDtmRequestMessage Constructor initial class
        /// </summary>
        /// <param name="message">Advance function "verification command request" message  of UI</param>
        public VerificationToolDtmRequestMessage(AdvanceFunctionRequestMessage message)
            : base(Guid.NewGuid())
        {
            // Each call draws a fresh Guid, so two requests built from the same message still get
            // distinct invocation identifiers.
            Message = message;
        }

        /// <summary>
        /// VerificationToolDtmRequestMessage Constructor initial class
        /// </summary>
        /// <param name="message">Advance function "verification command request" message  of UI</param>
        /// <param name="invokeId">Invocation identifier of the request</param>
        public VerificationToolDtmRequestMessage(Guid invokeId, AdvanceFunctionRequestMessage message )
            : base(invokeId)
        {
            // The caller supplies the identifier here, so a duplicate Guid is passed to the base
            // unchanged; Message is a required data member and a null value fails serialization.
            Message = message;
        }
        #endregion

        #region [Public properties]
        /// <summary>
        /// Advance function "verification command request" message  of UI
        /// </summary>
        [DataMember(IsRequired = true)]
        public AdvanceFunctionRequestMessage Message { get; set; }
        #endregion

    }
}
