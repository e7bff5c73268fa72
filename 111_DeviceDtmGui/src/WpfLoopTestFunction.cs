/*
 * A modal WPF user-interface function, number 5, whose CreateControl sets the thread's UI culture,
 * copies the modal flag from its own attribute and returns a new WpfLoopTestFunctionControl.
 */
using CondensedStatus.Infrastructure;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.Infrastructure.UserInterface;
using System;
using Welbetor.Dtm.QualeNor;
using Welbetor.Dtm.QualeNor.Service;
using Fdt.Deployment;

namespace DeviceDtm.Gui
{
    [DtmUserInterfaceFunction(5)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf, IsModal = true)]
    public class WpfLoopTestFunction : GuiFunction
    {
        protected override IDtmFunctionControl CreateControl()
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Reflection reads this class's DtmUserInterfaceFunctionControl attribute and copies
            // its IsModal, true here, into the inherited isModal field; if the attribute is
            // absent, isModal keeps its current value.
            if (Attribute.GetCustomAttribute(typeof(WpfLoopTestFunction), typeof(DtmUserInterfaceFunctionControlAttribute)) is DtmUserInterfaceFunctionControlAttribute attrib)
            {
                isModal = attrib.IsModal;
            }

            return new WpfLoopTestFunctionControl();

        }

    }
}
