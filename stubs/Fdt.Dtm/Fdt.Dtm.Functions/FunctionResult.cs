// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.FunctionResult: the result of a function: its output arguments.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Functions
{
    [DataContract]
    public class FunctionResult
    {
        public FunctionResult()
        {
            OutputArguments = new FdtList<FunctionArgument>();
        }

        public FunctionResult(FdtList<FunctionArgument> outputArguments)
        {
            OutputArguments = outputArguments;
        }

        [DataMember]
        public FdtList<FunctionArgument> OutputArguments { get; set; }

        /// <summary>The parameters a modal user interface hands back; null when it was closed without a result.</summary>
        [DataMember]
        public FdtList<FunctionArgument> ResultParameters { get; set; }
    }
}
