/*
 * Extends process data access with reloading stored process data info and building it for a device
 * type.
 */
using System;
using Fdt.Dtm.IO;

namespace Fdt.Dtm.Infrastructure
{
    public interface IYProcessData : IProcessData
    {
        void ReloadProcessDataInfoFromDS(YProcessDataInfo processDataInfo);

        ProcessDataInfo GetProcessDataInfo(Guid activeDeviceTypeGuid);
    }
}
