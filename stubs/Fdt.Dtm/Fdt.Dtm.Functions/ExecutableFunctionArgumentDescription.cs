// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.ExecutableFunctionArgumentDescription: describes one argument of a command function.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Functions
{
    [DataContract]
    public class ExecutableFunctionArgumentDescription : FunctionArgumentDescription
    {
    }
}
