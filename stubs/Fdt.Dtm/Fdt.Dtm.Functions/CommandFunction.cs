// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.CommandFunction: a menu entry the frame executes as a command, with its argument descriptions.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Functions
{
    [DataContract]
    public class CommandFunction : ExecutableFunction
    {
        public CommandFunction(int functionId, string label, bool enabled, bool hidden) : base(functionId, label, enabled, hidden)
        {
        }

        [DataMember]
        public FdtList<FunctionArgumentDescription> InputArguments { get; set; }

        [DataMember]
        public FdtList<FunctionArgumentDescription> OutputArguments { get; set; }
    }
}
