// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.FunctionArgumentDescription: describes one argument of a function: its name and datatype.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Functions
{
    [DataContract]
    public abstract class FunctionArgumentDescription
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Descriptor { get; set; }
    }
}
