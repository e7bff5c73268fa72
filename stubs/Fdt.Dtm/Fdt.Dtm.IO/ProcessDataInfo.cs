// Stand-in for the FDT 2 standard library type Fdt.Dtm.IO.ProcessDataInfo: the process data items (IO signals) of a DTM.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm.IO
{
    [DataContract]
    [KnownType(typeof(IOSignalInfo))]
    [KnownType(typeof(IOSignalInfo<Fdt.Dtm.IO.Hart.HartIOSignalInfo>))]
    public class ProcessDataInfo
    {
        [DataMember]
        public FdtList<ProcessDataItem> ProcessDataItems { get; set; }
    }
}
