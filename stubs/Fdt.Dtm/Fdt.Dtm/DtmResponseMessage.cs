// Stand-in for the FDT 2 standard library type Fdt.Dtm.DtmResponseMessage: base of every DTM response message; the concrete messages derive from it.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public abstract class DtmResponseMessage
    {
        [DataMember]
        public Guid InvokeId { get; set; }
    }
}
