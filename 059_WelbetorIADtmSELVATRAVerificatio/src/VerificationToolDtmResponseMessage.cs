#region Using
using System.Runtime.Serialization;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using AdvanceFunctionResponseMessage = Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage;
using VerificationResponseMessage = Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage.VerificationResponseMessage;
#endregion

namespace Welbetor.IA.Dtm.SELVATRA.Verification.Datatypes
{
    /// <summary>
    /// Verification Tool DTM Response Message Data
    /// </summary>
    [DataContract]
    [KnownType(typeof(AdvFuncResponseMessage))]
    [KnownType(typeof(AdvanceFunctionResponseMessage))]
    [KnownType(typeof(VerificationResponseMessage))]
    [KnownType(typeof(AdvFuncResponseMessage))]
    [KnownType(typeof(AdvFuncDtmResponseMessage))]
    public class VerificationToolDtmResponseMessage : AdvFuncDtmResponseMessage
    {
        /// <summary>
        /// Constructor VerificationToolDtmResponseMessage
        /// </summary>
        public VerificationToolDtmResponseMessage()
        {
        }

        /// <summary>
        /// Constructor VerificationToolDtmResponseMessage
        /// </summary>
        /// <param name="message">Response Message from Device</param>
        public VerificationToolDtmResponseMessage(AdvanceFunctionResponseMessage message)
            : base(message)
        {
        }
    }
}
