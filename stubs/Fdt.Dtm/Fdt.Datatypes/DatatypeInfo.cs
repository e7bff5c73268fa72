// Stand-in for the FDT 2 standard library type Fdt.Datatypes.DatatypeInfo: describes the datatype of a parameter, with its enumeration where it has one.
using System.Runtime.Serialization;

namespace Fdt.Datatypes
{
    [DataContract]
    public class DatatypeInfo
    {
        public DatatypeInfo()
        {
        }

        public DatatypeInfo(Datatype datatype)
        {
            Datatype = datatype;
        }

        [DataMember]
        public Datatype Datatype { get; set; }

        [DataMember]
        public EnumInfo Enumerator { get; set; }
    }
}
