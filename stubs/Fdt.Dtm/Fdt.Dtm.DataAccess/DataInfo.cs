// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.DataInfo: the description of the accessible data items of a DTM.
using System.Runtime.Serialization;

namespace Fdt.Dtm.DataAccess
{
    [DataContract]
    public class DataInfo
    {
        [DataMember]
        public FdtList<IdReference> Items { get; set; }
    }
}
