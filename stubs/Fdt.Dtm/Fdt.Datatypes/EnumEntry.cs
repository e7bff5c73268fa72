// Stand-in for the FDT 2 standard library type Fdt.Datatypes.EnumEntry: one value of an enumeration, its index and text.
using System.Runtime.Serialization;

namespace Fdt.Datatypes
{
    [DataContract]
    public class EnumEntry
    {
        public EnumEntry()
        {
        }

        public EnumEntry(uint index, string label)
        {
            Index = index;
            Label = label;
        }

        [DataMember]
        public uint Index { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string Descriptor { get; set; }
    }
}
