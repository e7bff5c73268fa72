// Stand-in for the FDT 2 standard library type Fdt.Dtm.DtmEventMessage: base of every DTM event message; the concrete messages derive from it.
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public abstract class DtmEventMessage
    {
    }
}
