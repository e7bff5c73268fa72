// Stand-in for the FDT 2 standard library type Fdt.Dtm.IO.IOSignalInfo<T>: one IO signal of a DTM with its protocol specific part.
using System.Runtime.Serialization;

namespace Fdt.Dtm.IO
{
    [DataContract]
    public class IOSignalInfo<T> : IOSignalInfo
    {
        [DataMember]
        public T ProtocolSpecificInfo { get; set; }
    }
}
