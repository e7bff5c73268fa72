// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.FunctionInfo: the function menu a DTM offers the frame.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Functions
{
    [DataContract]
    [KnownType(typeof(UiFunction))]
    public class FunctionInfo
    {
        [DataMember]
        public FdtList<FunctionItem> FunctionItems { get; set; }

        /// <summary>The function the frame starts when the user opens the DTM without choosing one.</summary>
        [DataMember]
        public int DefaultFunctionId { get; set; }
    }
}
