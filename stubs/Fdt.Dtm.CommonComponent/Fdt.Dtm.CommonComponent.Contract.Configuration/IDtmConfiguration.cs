// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Configuration.IDtmConfiguration: what a DTM tells the frame about itself and the device types it supports.
using System;
using System.Collections.Generic;

namespace Fdt.Dtm.CommonComponent.Contract.Configuration
{
    public interface IDtmConfiguration
    {
        void Initialize(string dtmRootPath, IDtmCustomSettings customSettings, IDtmLogger dtmLogger);

        IEnumerable<TypeConfiguration> GetDeviceTypes(ProgressCallback progressCallback);

        TypeConfiguration GetDeviceType(Guid identifier);

        IdentityInfo DtmIdentity { get; }

        IEnumerable<CompatibleDatasetFormat> CompatibleDatasetFormats { get; }
    }
}
