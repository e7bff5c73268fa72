/*
 * A modal WPF user-interface function, number 10, whose CreateControl updates the modal flag and
 * returns a new WpfLoopTestFunctionRCCT3Output2Control.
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
    [DtmUserInterfaceFunction(10)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf, IsModal = true)]
    public class WpfLoopTestRCCT3Output2Function : GuiFunction
    {
        protected override IDtmFunctionControl CreateControl()
        {
            // Copies IsModal from the DtmUserInterfaceFunctionControl attribute read by reflection
            // into the inherited isModal field; when no attribute is found, isModal is left as it
            // was.
            if (Attribute.GetCustomAttribute(typeof(WpfLoopTestFunction), typeof(DtmUserInterfaceFunctionControlAttribute)) is DtmUserInterfaceFunctionControlAttribute attrib)
            {
                isModal = attrib.IsModal;
            }

            return new WpfLoopTestFunctionRCCT3Output2Control();

        }

    }
}
