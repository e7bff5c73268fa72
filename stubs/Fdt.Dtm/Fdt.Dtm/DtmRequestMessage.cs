// Stand-in for the FDT 2 standard library type Fdt.Dtm.DtmRequestMessage: base of every DTM request message; the concrete messages derive from it.
// No second type Fdt.Dtm.CommonComponent.Contract.DtmRequestMessage/DtmResponseMessage is stood in: ten files import both
// namespaces and name the messages unqualified, which a second type would make ambiguous (CS0104).
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public abstract class DtmRequestMessage
    {
        protected DtmRequestMessage()
        {
        }

        /// <summary>The derived messages pass true: they are data contracts that may cross to another process.</summary>
        protected DtmRequestMessage(bool isSerializable)
        {
            IsSerializable = isSerializable;
        }

        public bool IsSerializable { get; private set; }

        [DataMember]
        public Guid InvokeId { get; set; }
    }
}
