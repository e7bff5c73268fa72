// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.FunctionGroup: a submenu of the DTM function menu.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Functions
{
    [DataContract]
    public class FunctionGroup : FunctionItem
    {
        public FunctionGroup(string label, bool enabled, bool hidden) : base(label, enabled, hidden)
        {
            FunctionItems = new FdtList<FunctionItem>();
        }

        [DataMember]
        public FdtList<FunctionItem> FunctionItems { get; set; }
    }
}
