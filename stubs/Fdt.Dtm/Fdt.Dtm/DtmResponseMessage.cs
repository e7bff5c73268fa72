// Stand-in for the FDT 2 standard library type Fdt.Dtm.DtmResponseMessage: base of every DTM response message; the concrete messages derive from it.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public abstract class DtmResponseMessage
    {
        protected DtmResponseMessage()
        {
        }

        /// <summary>The derived messages pass true: they are data contracts that may cross to another process.</summary>
        protected DtmResponseMessage(bool isSerializable)
        {
            IsSerializable = isSerializable;
        }

        public bool IsSerializable { get; private set; }

        [DataMember]
        public Guid InvokeId { get; set; }
    }
}
