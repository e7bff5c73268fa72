/*
 * Defines a non-modal WPF user-interface function that sets its standard actions during
 * initialization and, when asked, builds a CondensedStatusConfigurationControl after aligning the
 * thread's UI culture.
 */
using System.Threading;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Deployment;

namespace DeviceDtm.Gui
{
    [DtmUserInterfaceFunctionControlAttribute(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    [DtmUserInterfaceFunctionAttribute(4000)]
    public class CondensedStatusConfigurationFunction : GuiFunction
    {
        protected override void Initialize()
        {
            // Refresh gets true and ApplyChanges gets false as the first argument.
            var actionList = new Fdt.FdtList<Fdt.Dtm.Functions.StandardActionItem>
            {
                new Fdt.Dtm.Functions.StandardActionItem(true, Fdt.Dtm.Functions.StandardActionId.Refresh),
                new Fdt.Dtm.Functions.StandardActionItem(false, Fdt.Dtm.Functions.StandardActionId.ApplyChanges)
            };
            Function.SetStandardActions(actionList);
        }

        protected override IDtmFunctionControl CreateControl()
        {
            // Runs before the control is constructed, so culture-based resource lookups in it
            // match this thread's formatting culture.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            GuiComponent.Logger.LogInfo(this, "Standard CondensedStatusConfiguration is Created.");

            return new CondensedStatusConfigurationControl();
        }
    }
}
