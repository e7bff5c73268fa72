/*
 * Declares an initialization contract whose one Init call hands an implementer the DTM component,
 * its state, a sequence of IYDtmFunction objects and a role identifier.
 */
namespace DeviceDtm.Dtm
{
    using Fdt;
    using Fdt.Datatypes;
    using Fdt.Dtm;
    using Fdt.Dtm.CommonComponent.Contract;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Infrastructure;
    using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using Welbetor.Dds.Hart;
    using Welbetor.Dtm.EddlViewControl;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Interface;

    public interface IDtmFunctionsManager
    {
        /// <summary>
        /// The interface sets no ordering or null rules of its own for these arguments.
        /// </summary>
        void Init(IDtmComponent dtmComponent, IDtmState dtmState, IEnumerable<IYDtmFunction> dtmFunctions, Guid roleId);
    }
}
