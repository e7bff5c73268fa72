// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.DtmDeviceModelAttribute: marks the class the DTM component host creates as the DTM's device model.
using System;

namespace Fdt.Dtm.CommonComponent.Contract
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DtmDeviceModelAttribute : Attribute
    {
    }
}
