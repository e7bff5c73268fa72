/*
 * Write protect operation for maintenance functions that supplies the two dialogs the HART base
 * operation asks for: the password entry dialog and the confirmation dialog. Each hook builds a
 * view, binds it to a new view model carrying the maintenance context, and shows it through the
 * context's ShowDialog.
 */
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Dtm.SELVATRA.AdvFunc.UI.HART.WriteProtect;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.Model;
using Welbetor.IA.SELVATRA.Maintenance.UI;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.WriteProtect
{
    /// <summary>
    /// Maintenance write protect operation
    /// </summary>
    public class MaintenanceWriteProtectOperation : HartWriteProtectOperation
    {
        private MaintenanceFunctionContext maintenanceContext;
        public MaintenanceWriteProtectOperation(MaintenanceFunctionContext context)
            : base(context)
        {
            maintenanceContext = context;
        }

        /// <summary>
        /// Show write protection cancellation dialog
        /// </summary>
        protected override bool? ShowWriteProtectCancellationDlg(out string password)
        {
            EnterWriteView enterWriteView = new EnterWriteView();
            EnterWriteViewModel viewModel = new EnterWriteViewModel(enterWriteView, this.maintenanceContext);
            enterWriteView.DataContext = viewModel;

            // The result of Context.ShowDialog is returned unchanged. The password is read
            // afterwards, once the view model holds the final entry, even when the dialog was
            // canceled.
            bool? result = this.Context.ShowDialog(enterWriteView);

            password = viewModel.Password;
            return result;
        }

        /// <summary>
        /// Show confign dialog
        /// </summary>
        protected override bool? ShowConfigrmDlg()
        {
            ConfirmWriteProtectView confirmWriteProtectView = new ConfirmWriteProtectView();
            ConfirmWriteProtectViewModel model = new ConfirmWriteProtectViewModel(confirmWriteProtectView, this.maintenanceContext);
            confirmWriteProtectView.DataContext = model;
            return this.Context.ShowDialog(confirmWriteProtectView);
        }
    }
}
