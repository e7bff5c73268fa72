/*
 * Request flags choosing which flow parameter sets to export: calc, UI and transmitter. The
 * constructor maps its three booleans in that order onto the three properties, and each must be
 * present in serialized data.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class WriteBinaryFileRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public bool IsExportFlowParamCalc { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsExportFlowParamUI { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsExportFlowParamXmtr { get; set; }

        public WriteBinaryFileRequestMessage(bool flowParamCalc, bool flowParamUI, bool flowParamXmtr)
        {
            IsExportFlowParamCalc = flowParamCalc;
            IsExportFlowParamUI = flowParamUI;
            IsExportFlowParamXmtr = flowParamXmtr;
        }
    }
}
