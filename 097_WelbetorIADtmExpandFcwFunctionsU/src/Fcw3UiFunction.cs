namespace Welbetor.IA.Dtm.ExpandFcw.Functions.Ui.FcwUiFunction
{
    using System;
    using Fdt.Deployment;
    using Fdt.Dtm.Ui;
    using Welbetor.IA.Dtm.ExpandFcw.Functions.Datatypes.Messages;
    using Welbetor.IA.Dtm.Fcw3.Functions.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;

    /// <summary>
    /// The user interface function of the FCW3 wizard (function 20008 of AFP.config): the ExpandFcw wizard's function
    /// over the FCW3 DTM function (part 043, which takes Fcw3DtmRequestMessage), the FCW3 wizard's user control agent
    /// (part 211, loaded by part 209) and the FCW3 calculations.
    /// </summary>
    [DtmUserInterfaceFunction(20008)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf, IsModal = false)]
    public class Fcw3UiFunction : FcwUiFunction
    {
        protected override ExpandFcwDtmRequestMessage CreateRequestMessage(Guid invokeId, FcwRequestMessage request)
        {
            return new Fcw3DtmRequestMessage(invokeId, request);
        }

        protected override string CalculationsTypeName
        {
            get { return Welbetor.IA.Fcw3.Common.PathUtil.FCW3_CALC_TYPE; }
        }

        protected override IUiUserControlAgent GetUiUserControlAgent()
        {
            return Welbetor.IA.Fcw3.Common.AssemblyUtil.GetUiInstance(this, this);
        }
    }
}
