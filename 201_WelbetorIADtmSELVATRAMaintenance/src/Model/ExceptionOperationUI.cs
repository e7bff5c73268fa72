/*
 * Builds and shows the modal dialogs that a maintenance function uses when an error occurs or when
 * changed parameters are written back. Each method creates a view and wraps it in its view model.
 * It then sets the view model as the view's DataContext and hands the view to the context's
 * ShowDialog. The nullable result of ShowDialog is returned unchanged, so callers must tell apart
 * true, false and null.
 */
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.Model
{
    public class ExceptionOperationUI
    {
        public bool? ShowErrorConfirmDlg(Welbetor.IA.Device.AdvFunc.UI.FunctionContext context)
        {
            var popup = new Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred.ErrorOccurredWindow();
            var popupModel = new Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred.ErrorOccurredViewModel(popup);
            popup.DataContext = popupModel;
            // The view model is attached before ShowDialog, so it is already in place when the
            // modal window opens.
            return context.ShowDialog(popup);
        }

        public bool? ShowChangeParametersDlg(Welbetor.IA.SELVATRA.Maintenance.UI.MaintenanceFunctionContext context, List<Welbetor.IA.SELVATRA.Maintenance.UI.Model.DisplayInfo> items)
        {
            var popup = new Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred.WriteBackParameterView();
            // The list of changed parameters is passed straight to the view model; this method
            // does not check it for null or empty.
            var popupModel = new Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred.WriteBackParameterViewModel(popup, items);
            popup.DataContext = popupModel;
            return context.ShowDialog(popup);
        }

        public bool? ShowWriteBackInProcessDlg(Welbetor.IA.SELVATRA.Maintenance.UI.MaintenanceFunctionContext context)
        {
            var popup = new Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred.WriteBackInProcessView();
            // Of the four view models here, only this one receives the context as well as the
            // view.
            var popupModel = new Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred.WriteBackInProcessViewModel(popup, context);
            popup.DataContext = popupModel;
            return context.ShowDialog(popup);
        }

        public bool? ShowWriteBackCompletedViewDlg(Welbetor.IA.SELVATRA.Maintenance.UI.MaintenanceFunctionContext context)
        {
            var popup = new Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred.WriteBackCompletedView();
            var popupModel = new Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred.WriteBackCompletedViewModel(popup);
            popup.DataContext = popupModel;
            return context.ShowDialog(popup);
        }
    }
}
