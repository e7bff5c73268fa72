// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.FunctionItem: base of an entry in the DTM's function menu.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Functions
{
    [DataContract]
    public abstract class FunctionItem
    {
        protected FunctionItem(string label, bool enabled, bool hidden)
        {
            Label = label;
            Enabled = enabled;
            Hidden = hidden;
        }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string Descriptor { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public bool Hidden { get; set; }
    }
}
