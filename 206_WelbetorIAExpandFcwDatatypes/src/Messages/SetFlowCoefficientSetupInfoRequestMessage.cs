/*
 * Request sending a full FlowCoefficientSetupInfo to be stored. The constructor keeps the
 * reference it is given, so changes made to that object before serialization are sent as well.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class SetFlowCoefficientSetupInfoRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public FlowCoefficientSetupInfo FlowCoefficientSetupInfo { get; set; }

        public SetFlowCoefficientSetupInfoRequestMessage(FlowCoefficientSetupInfo flowCoefficientSetupInfo)
        {
            FlowCoefficientSetupInfo = flowCoefficientSetupInfo;
        }
    }
}
