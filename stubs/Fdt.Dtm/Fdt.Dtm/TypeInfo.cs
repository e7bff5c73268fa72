// Stand-in for the FDT 2 standard library type Fdt.Dtm.TypeInfo: identifies the DTM type of a child DTM (DTM and device type ids).
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public class TypeInfo
    {
        [DataMember]
        public Guid DtmTypeId { get; set; }

        [DataMember]
        public Guid DeviceTypeId { get; set; }

        [DataMember]
        public string ProductName { get; set; }
    }
}
