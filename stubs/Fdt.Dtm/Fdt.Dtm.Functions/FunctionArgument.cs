// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.FunctionArgument: one named argument value passed to or returned by a function.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Functions
{
    [DataContract]
    public class FunctionArgument
    {
        public FunctionArgument()
        {
        }

        public FunctionArgument(string name, object value)
        {
            Name = name;
            Value = value;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public object Value { get; set; }
    }
}
