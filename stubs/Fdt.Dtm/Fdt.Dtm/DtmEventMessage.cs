// Stand-in for the FDT 2 standard library type Fdt.Dtm.DtmEventMessage: base of every DTM event message; the concrete messages derive from it.
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public abstract class DtmEventMessage
    {
        protected DtmEventMessage()
        {
        }

        /// <summary>The derived messages pass true: they are data contracts that may cross to another process.</summary>
        protected DtmEventMessage(bool isSerializable)
        {
            IsSerializable = isSerializable;
        }

        public bool IsSerializable { get; private set; }
    }
}
