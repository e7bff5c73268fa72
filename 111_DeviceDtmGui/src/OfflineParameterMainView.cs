/*
 * A non-modal WPF user-interface function, number 2: Initialize registers Close and OK standard
 * actions with the host, and CreateControl builds the view control.
 */
using CondensedStatus.Infrastructure;
using Fdt;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.QualeNor.Service;
using Fdt.Deployment;

namespace DeviceDtm.Gui
{
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    [DtmUserInterfaceFunction(2)]
    public class OfflineParameterMainView : GuiFunction
    {
        public OfflineParameterMainView() : base()
        {

        }

        protected override void Initialize()
        {
            FdtList<StandardActionItem> standardActionList = new FdtList<StandardActionItem>();

            // Close goes in with false and OK with true, in that order, and SetStandardActions
            // passes the list to the host as built.
            standardActionList.Add(new StandardActionItem(false, StandardActionId.Close));
            standardActionList.Add(new StandardActionItem(true, StandardActionId.OK));
            this.Function.SetStandardActions(standardActionList);
        }

        protected override IDtmFunctionControl CreateControl()
        {
            // Makes the UI culture match the formatting culture before the control loads its
            // resources.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            return new OfflineParameterMainViewControl();
        }

    }
}
