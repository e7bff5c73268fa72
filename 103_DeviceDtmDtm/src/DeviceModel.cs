/*
 * Hooks the device model into the DTM infrastructure: the class is marked DtmDeviceModel, and the
 * proxy's factory override builds a YDeviceModel for the requested active device type Guid.
 */
using System;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract;

namespace DeviceDtm.Dtm
{
    [DtmDeviceModel]
    public sealed class DeviceModel : Fdt.Dtm.Infrastructure.DeviceModelProxy
    {
        #region implementation DeviceModelProxy
        protected override Fdt.Dtm.Infrastructure.DeviceModel CreateDeviceModel(Guid activeDeviceType)
        {
            Fdt.Dtm.Infrastructure.DeviceModel tmpModel = new YDeviceModel(activeDeviceType);
            return tmpModel;
        }
        #endregion
    }
}
