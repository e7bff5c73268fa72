// Stand-in for the FDT 2 standard library type Fdt.Datatypes.EnumInfo: the entries of an enumerated datatype.
using System.Runtime.Serialization;

namespace Fdt.Datatypes
{
    [DataContract]
    public class EnumInfo
    {
        public EnumInfo()
        {
        }

        public EnumInfo(EnumType type, FdtList<EnumEntry> enumEntries, Datatype datatype)
        {
            Type = type;
            EnumEntries = enumEntries;
            Datatype = datatype;
        }

        [DataMember]
        public EnumType Type { get; set; }

        [DataMember]
        public Datatype Datatype { get; set; }

        [DataMember]
        public FdtList<EnumEntry> EnumEntries { get; set; }
    }
}
