// Stand-in for the FDT 2 standard library type Fdt.Dtm.IO.IOSignalRef: a reference to an IO signal by its id.
using System.Runtime.Serialization;

namespace Fdt.Dtm.IO
{
    [DataContract]
    public class IOSignalRef
    {
        [DataMember]
        public string IOSignalId { get; set; }
    }
}
