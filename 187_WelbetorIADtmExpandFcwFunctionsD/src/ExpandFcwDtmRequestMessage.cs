using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
using FcwRequestMessage = Welbetor.IA.Fcw.Datatypes.Messages.FcwRequestMessage;
using Welbetor.IA.ExpandFcw.Datatypes.Messages;

namespace Welbetor.IA.Dtm.ExpandFcw.Functions.Datatypes.Messages
{
    /// <summary>
    /// Represents the data sent to the remote application in a Expand Fcw.
    /// </summary>
    [DataContract]
    [KnownType(typeof(GetFlowCoefficientSetupInfoRequestMessage))]
    [KnownType(typeof(GetGasExpansionSetupInfoRequestMessage))]
    [KnownType(typeof(GetModeSelectionInfoRequestMessage))]
    [KnownType(typeof(GetPrimaryElementSetupInfoRequestMessage))]
    [KnownType(typeof(SetFlowCoefficientSetupInfoRequestMessage))]
    [KnownType(typeof(SetGasExpansionInfoRequestMessage))]
    [KnownType(typeof(SetModeSelectionInfoRequestMessage))]
    [KnownType(typeof(SetPrimaryElementInfoRequestMessage))]
    [KnownType(typeof(OpenBinaryFileRequestMessage2))]
    [KnownType(typeof(WriteBinaryFileRequestMessage2))]
    [KnownType(typeof(GetPrimaryDeviceCodeRequestMessage))]
    [KnownType(typeof(SetPhysicalPropertySetupInfoWithValidationRequestMessage))]
    [KnownType(typeof(OpenBinaryFileRequestMessage))]
    public class ExpandFcwDtmRequestMessage : FcwDtmRequestMessage
    {
        /// <summary>
        /// Constructet.
        /// </summary>
        /// <param name="invokeId">Invoke ID</param>
        /// <param name="fcwRequestMessage">Fcw request message</param>
        public ExpandFcwDtmRequestMessage(Guid invokeId,
            FcwRequestMessage fcwRequestMessage)
            : base(invokeId, fcwRequestMessage)
        {
        }
    }
}
