// Stand-in for the FDT 2 standard library type Fdt.Dtm.IO.ProcessDataItem: base of one process data item.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm.IO
{
    [DataContract]
    public abstract class ProcessDataItem
    {
        [DataMember]
        public string Id { get; set; }
    }
}
