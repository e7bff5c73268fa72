// Stand-in for the FDT 2 standard library type Fdt.Hart.HartBasicInfo: the HART protocol id and HART bus categories.
using System;

namespace Fdt.Hart
{
    public static class HartBasicInfo
    {
        // The FDT protocol identifier of HART.
        public static readonly Guid ProtocolId = new Guid("036D1498-387B-11D4-86E1-00E0987270B9");

        public static BusCategory CreateBusCategory(BusCategory.CategoryType categoryType)
        {
            return new BusCategory(ProtocolId, categoryType);
        }
    }
}
