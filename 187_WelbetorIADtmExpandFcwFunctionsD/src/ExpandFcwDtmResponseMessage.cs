using System.Runtime.Serialization;
using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
using FcwResponseMessage = Welbetor.IA.Fcw.Datatypes.Messages.FcwResponseMessage;
using Welbetor.IA.ExpandFcw.Datatypes.Messages;

namespace Welbetor.IA.Dtm.ExpandFcw.Functions.Datatypes.Messages
{
    /// <summary>
    /// Represents the data received from the remote application in a Expand Fcw.
    /// </summary>
    [DataContract]
    [KnownType(typeof(GetFlowCoefficientSetupInfoResponseMessage))]
    [KnownType(typeof(GetGasExpansionSetupInfoResponseMessage))]
    [KnownType(typeof(GetModeSelectionInfoResponseMessage))]
    [KnownType(typeof(GetPrimaryElementSetupInfoResponseMessage))]
    [KnownType(typeof(SetFlowCoefficientSetupInfoResponseMessage))]
    [KnownType(typeof(SetGasExpansionInfoResponseMessage))]
    [KnownType(typeof(SetModeSelectionInfoResponseMessage))]
    [KnownType(typeof(SetPrimaryElementInfoResponseMessage))]
    [KnownType(typeof(OpenBinaryFileResponseMessage2))]
    [KnownType(typeof(WriteBinaryFileResponseMessage2))]
    [KnownType(typeof(GetPrimaryDeviceCodeResponseMessage))]
    [KnownType(typeof(SetPhysicalPropertySetupInfoWithValidationResponseMessage))]
    [KnownType(typeof(OpenBinaryFileResponseMessage))]
    public class ExpandFcwDtmResponseMessage : FcwDtmResponseMessage
    {
        /// <summary>
        /// Constructet.
        /// </summary>
        /// <param name="fcwResponseMessage">Fcw response message</param>
        public ExpandFcwDtmResponseMessage(FcwResponseMessage fcwResponseMessage)
            : base(fcwResponseMessage)
        {
        }
    }
}
