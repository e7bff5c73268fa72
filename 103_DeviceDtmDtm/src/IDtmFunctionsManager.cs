namespace DeviceDtm.Dtm
{
    using Common;
    using Fdt;
    using Fdt.Datatypes;
    using Fdt.Datatypes.Hart;
    using Fdt.Dtm;
    using Fdt.Dtm.CommonComponent.Contract;
    using Fdt.Dtm.CommonComponent.Contract.DeviceComponent;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Infrastructure;
    using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Fdt.Dtm.DataComponent.Contract;
    using Fdt.Dtm.DeviceComponent.Contract;
    using Fdt.Dtm.DeviceComponent.Contract.Infrastructure;
    using Fdt.Dtm.DtmComponent.Contract;
    using Fdt.Networking;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using Welbetor.Dds.Command;
    using Welbetor.Dds.Driver.Hart;
    using Welbetor.Dds.Hart;
    using Welbetor.Dtm.EddlViewControl;
    using Welbetor.Dtm.EddlViewControl.Messages;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Communication.Trans;
    using Welbetor.IA.Dtm.Interface;

    public interface IDtmFunctionsManager
    {
        void Init(IDtmComponent dtmComponent, IDtmState dtmState, IEnumerable<IYDtmFunction> dtmFunctions, Guid roleId);
    }
}
