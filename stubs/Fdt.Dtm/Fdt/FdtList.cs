// Stand-in for the FDT 2 standard library type Fdt.FdtList<T>: the list type the FDT interfaces pass around; a real list.
using System.Collections.Generic;

namespace Fdt
{
    public class FdtList<T> : List<T>
    {
        public FdtList()
        {
        }

        public FdtList(IEnumerable<T> collection) : base(collection)
        {
        }

        public FdtList(params T[] items) : base(items)
        {
        }
    }
}
