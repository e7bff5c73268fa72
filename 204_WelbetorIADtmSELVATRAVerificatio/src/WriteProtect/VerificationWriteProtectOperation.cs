/*
 * Adapts the HART write-protect operation to the verification function by supplying its two
 * dialogs: a password entry for cancelling write protection and a confirmation. Each dialog is
 * built with its view model as DataContext and shown through the base context.
 */
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Dtm.SELVATRA.AdvFunc.UI.HART.WriteProtect;
using Welbetor.IA.SELVATRA.Verification.UI;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.WriteProtect
{
	public class VerificationWriteProtectOperation : HartWriteProtectOperation
	{
		/// <summary>
		/// Stored with its specific type so that it can be handed to the view models' constructors.
		/// </summary>
		private VerificationFunctionContext verificationContext; 
		
		public VerificationWriteProtectOperation(VerificationFunctionContext context)
			: base(context)
		{
		    this.verificationContext = context;
		}
		
		protected override bool? ShowWriteProtectCancellationDlg(out string password)
		{
			var cancelWriteProtectDialog = new EnterWriteView();
			var cancelWriteProtectViewModel = new EnterWriteViewModel(verificationContext, cancelWriteProtectDialog);
            cancelWriteProtectDialog.DataContext = cancelWriteProtectViewModel;
			bool? result = this.Context.ShowDialog(cancelWriteProtectDialog);
            // The password is read after the dialog closes, whatever the result. So a cancelled
            // dialog still returns the entered text, or null if none was typed.
            password =cancelWriteProtectViewModel.Password;
            
			return result;
		}
		
		protected override bool?  ShowConfigrmDlg()
		{
			var confirmWriteProtectDialog = new ConfirmWriteProtectView();
			var confirmWriteProtectViewModel = new ConfirmWriteProtectViewModel(verificationContext, confirmWriteProtectDialog);
			confirmWriteProtectDialog.DataContext=confirmWriteProtectViewModel;
			// The nullable result from Context.ShowDialog goes back unchanged for the base class
			// to act on.
			bool? result = this.Context.ShowDialog(confirmWriteProtectDialog);
            return result;
		}
	}
}
