// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.StaticFunctionDescription: describes a static function of a DTM type: id, label, protocols and parameters.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Functions
{
    [DataContract]
    public class StaticFunctionDescription
    {
        [DataMember]
        public int FunctionId { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string Descriptor { get; set; }

        [DataMember]
        public ApplicationId? ApplicationId { get; set; }

        [DataMember]
        public FdtList<BusCategory> ProtocolIds { get; set; }

        [DataMember]
        public FdtList<FunctionArgumentDescription> InputParameters { get; set; }

        [DataMember]
        public FdtList<FunctionArgumentDescription> ReturnParameters { get; set; }
    }
}
