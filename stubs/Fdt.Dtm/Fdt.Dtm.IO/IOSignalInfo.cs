// Stand-in for the FDT 2 standard library type Fdt.Dtm.IO.IOSignalInfo: one IO signal of a DTM: its names, datatype, kind, lock state and references.
using System.Runtime.Serialization;
using Fdt.Datatypes;

namespace Fdt.Dtm.IO
{
    [DataContract]
    public class IOSignalInfo : ProcessDataItem
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string Descriptor { get; set; }
        [DataMember] public string Label { get; set; }
        [DataMember] public IECDatatype IECDatatype { get; set; }
        [DataMember] public SignalType SignalType { get; set; }
        [DataMember] public string RoutedIOSignalId { get; set; }
        [DataMember] public bool IsSafety { get; set; }
        [DataMember] public bool IsLocked { get; set; }
        [DataMember] public string FrameApplicationTag { get; set; }
        [DataMember] public IOSignalRefs UnitInfoRef { get; set; }
    }
}
