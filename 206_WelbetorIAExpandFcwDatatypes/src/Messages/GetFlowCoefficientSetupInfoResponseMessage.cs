/*
 * Response returning one FlowCoefficientSetupInfo, stored by the constructor as given.
 * Deserialization fills the property directly without running the constructor.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class GetFlowCoefficientSetupInfoResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// IsRequired makes a payload that lacks this member fail to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public FlowCoefficientSetupInfo FlowCoefficientSetupInfo { get; set; }
        
        public GetFlowCoefficientSetupInfoResponseMessage(FlowCoefficientSetupInfo setupInfo)
        {
            FlowCoefficientSetupInfo = setupInfo;
        }
    }
}
