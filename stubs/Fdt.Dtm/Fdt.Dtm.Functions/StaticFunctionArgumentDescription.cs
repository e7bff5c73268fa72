// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.StaticFunctionArgumentDescription: describes one argument of a static function.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Functions
{
    [DataContract]
    public class StaticFunctionArgumentDescription : FunctionArgumentDescription
    {
    }
}
