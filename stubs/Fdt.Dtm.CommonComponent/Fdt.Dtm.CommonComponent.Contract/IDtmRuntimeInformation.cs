// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.IDtmRuntimeInformation: what the frame told the DTM instance at run time: its system tag and label, the user and the active device type.
using System;
using Fdt.Dtm.CommonComponent.Contract.Configuration;

namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IDtmRuntimeInformation
    {
        Guid DtmSystemTag { get; }

        string DtmSystemGuiLabel { get; }

        UserInfo UserInfo { get; }

        Guid ActiveDeviceType { get; }

        ITypeConfiguration GetDeviceType(Guid deviceTypeId);
    }
}
