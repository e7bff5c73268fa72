/*
 * Registers two non-modal, window-based user interface functions, identified as 7006 and 7011,
 * that take all their behavior from EventManagementUIFunctionBase. The attributes alone tell the
 * host which identifiers open this window and how to show it.
 */
using System.Windows;
using Fdt;
using Fdt.Datatypes;
using Fdt.Deployment;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Ui;
using Fdt.Dtm.Functions;
using Welbetor.IA.Rcct4.Dtm.Ui.EventManagement;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.View;
using Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.ViewModel;
using Fdt.Frame.Ui;
using Welbetor.IA.Rcct.Common.Utilities;


namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement
{
    /// <summary>
    /// This class is UI Function of Event Management module.
    /// </summary>
    [DtmUserInterfaceFunction(7006)]
    [DtmUserInterfaceFunctionControl(UiControlType.Window, IsModal = false)]
    public class EventManagementUIFunction : EventManagementUIFunctionBase
    {
    }

    /// <summary>
    /// A second identifier mapped to the same base class, so both entries open an identical
    /// non-modal Event Management window.
    /// </summary>
    [DtmUserInterfaceFunction(7011)]
    [DtmUserInterfaceFunctionControl(UiControlType.Window, IsModal = false)]
    public class EventManagementUIFunction2 : EventManagementUIFunctionBase
    {
    }



}
