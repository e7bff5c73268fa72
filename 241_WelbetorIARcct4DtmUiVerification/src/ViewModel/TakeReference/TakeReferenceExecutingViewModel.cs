using System.Windows;
using Fdt.Dtm;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using Properties = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.TakeReference
{
    /// <summary>
    /// Executing page of the take reference: asks the device for the take-reference result, stores
    /// it in the function context's VFResult and moves on to the finished page.
    /// </summary>
    public class TakeReferenceExecutingViewModel : BaseExecutingPage
    {
        private ResponseProcess parseResponse = new ResponseProcess();

        public TakeReferenceExecutingViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        private VFResult VfResult
        {
            get { return this.FunctionContext.VFResult; }
        }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);

            // Busy ends in the response callback, on success and on failure.
            FunctionContext.StartBusy();
            this.ProcessMessage(new CheckTakeReferenceResultRequestMessage(invokeId), this.OnCheckTakeReferenceResultCompleted);
        }

        private void OnCheckTakeReferenceResultCompleted(DtmResponseMessage responseMessage)
        {
            bool success = this.parseResponse.ParseTakeReferenceResponse(this.VfResult, responseMessage);
            FunctionContext.EndBusy();
            if (success)
            {
                this.GoNext();
            }
            else
            {
                this.FunctionContext.FrameUi.ShowMessageBox(
                    Properties.Resources.VerificationReportGenerationError,
                    Properties.Resources.Rotamass,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                this.Finish();
            }
        }
    }
}
