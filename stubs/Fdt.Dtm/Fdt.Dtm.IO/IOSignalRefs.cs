// Stand-in for the FDT 2 standard library type Fdt.Dtm.IO.IOSignalRefs: references from an IO signal to other IO signals (e.g. its unit).
using System.Runtime.Serialization;

namespace Fdt.Dtm.IO
{
    [DataContract]
    public class IOSignalRefs
    {
        [DataMember]
        public IOSignalRef IOSignalRef { get; set; }
    }
}
