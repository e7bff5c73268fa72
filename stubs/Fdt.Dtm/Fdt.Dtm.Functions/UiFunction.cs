// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.UiFunction: a menu entry that opens a user interface of the DTM.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Functions
{
    [DataContract]
    public class UiFunction : ExecutableFunction
    {
        public UiFunction(int functionId, string label, bool enabled, bool hidden) : base(functionId, label, enabled, hidden)
        {
        }
    }
}
