/*
 * Wraps a UI advance-function response in a verification-tool DTM response built on
 * AdvFuncDtmResponseMessage. The KnownType attributes name the types the data contract serializer
 * may meet in its place.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using UIDataTypes = Welbetor.IA.AdvanceFunction.UI.DataTypes;
using MessageContract = Welbetor.IA.Device.AdvFunc.Datatypes.Message;


namespace Welbetor.IA.Dtm.VerificationTool.Datatypes
{
    [DataContract]
    [KnownType(typeof(MessageContract::AdvFuncResponseMessage))]
    [KnownType(typeof(UIDataTypes::AdvanceFunctionResponseMessage))]
    [KnownType(typeof(global::Welbetor.IA.VerificationTool.Datatypes.Messages.VerificationToolResponseMessage))]
    [KnownType(typeof(MessageContract::AdvFuncResponseMessage))]
    [KnownType(typeof(AdvFuncDtmRequestMessage))]
    public class VerificationToolDtmResponseMessage : AdvFuncDtmResponseMessage
    {
        /// <summary>
        /// Builds a response without a wrapped message; only the base's parameterless constructor
        /// runs.
        /// </summary>
        public VerificationToolDtmResponseMessage()
        {
        }

        /// <summary>
        /// Hands the UI response to the base, which does all the setup.
        /// </summary>
        public VerificationToolDtmResponseMessage(UIDataTypes.AdvanceFunctionResponseMessage message)
            : base(message)
        {

        }
    }
}
