/*
 * Wizard page that runs the tube health check on the device as a chain of requests, where each
 * completion handler sends the next one. The chain goes: save the device's retry counter, write 0
 * to it, enable the check, poll the enabled status and progress until done, wait one second, read
 * the result, read alarm and warning details if it failed, write the saved counter back, end busy
 * and go to the next page. Polling runs on a separate delegate call and is paced by a
 * ManualResetEvent that the response handlers set. Any failure goes to ExecutedHasErrorProcess,
 * which restores the counter once, ends busy, shows an error and finishes the wizard.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Threading;

using Fdt.Dtm;

using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;


namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.TubeHealthCheck
{
    /// <summary>
    ///
    /// </summary>
    public class HealthCheckExecutingViewModel : BaseExecutingPage
    {
        /// <summary>
        /// The polling loop, kept in a field and started with BeginInvoke by
        /// WaitForTuHCExecutionCompleted.
        /// </summary>
        private Action processWaited;
        private BackgroundWorker startCheckWorker = null;
        private bool isBackgroundWorkerBusy = false;
        /// <summary>
        /// Filled by the parser through out parameters during polling. OnReadTuHCProPerCompleted
        /// compares both values to decide whether the check is done.
        /// </summary>
        private int tuHCProgressPercentage = 0;
        private int tuHCEnableSts = 0;
        /// <summary>
        /// These two flags end the polling loop: gotoNext means the check finished,
        /// executedWaitHasError means a status or progress read failed.
        /// </summary>
        private bool gotoNext = false;
        private bool executedWaitHasError = false;
        private Model.ResponseProcess parseResponse = new Model.ResponseProcess();
        /// <summary>
        /// Starts unsignaled. The loop resets it before each status request and blocks until a
        /// handler sets it.
        /// </summary>
        private ManualResetEvent waitHandle = new ManualResetEvent(false);
        /// <summary>
        /// The retry counter read at the start, so it can be written back later. It stays null
        /// until that read succeeds, and the error path sets it back to null so the counter is
        /// restored only once.
        /// </summary>
        private uint? tuHCRetryNumber = null;

        /// <summary>
        /// HealthCheckExecutingViewModel
        /// </summary>
        /// <param name="wizard"></param>
        /// <param name="id"></param>
        public HealthCheckExecutingViewModel(Wizard wizard, int id) : base(wizard, id)
        {
        }

        /// <summary>
        /// On Next
        /// </summary>
        /// <param name="from"></param>
        public override void OnNext(IWizardPage from)
        {
            // Base handling runs first, then the health check starts when the page is entered.
            base.OnNext(from);

            RunBackgroundWorker();
        }

        /// <summary>
        /// Run Background Worker
        /// </summary>
        private void RunBackgroundWorker()
        {
            // busy start
            this.isBackgroundWorkerBusy = true;

            // A new worker is created on each run, with both event handlers attached before
            // RunWorkerAsync.
            this.startCheckWorker = new BackgroundWorker();
            this.startCheckWorker.WorkerReportsProgress = true;
            this.startCheckWorker.WorkerSupportsCancellation = true;
            this.startCheckWorker.DoWork += new DoWorkEventHandler(this.OnProgressWorkerDoWork);
            this.startCheckWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnProgressWorkerRunWorkerCompleted);
            this.startCheckWorker.RunWorkerAsync();
        }

        /// <summary>
        /// On Progress Worker Do Work
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnProgressWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Marks the context busy before the first request. Busy is cleared only by EndBusy on
            // the success path, the restore-failure path or the error path.
            FunctionContext.StartBusy();

            this.GetTuHCRetryNumber();
        }

        /// <summary>
        /// On ProgressWorker Run Worker Completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnProgressWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// CancelWorker
        /// </summary>
        private void CancelWorker()
        {
            // Only a running worker is asked to cancel. CancelAsync only sets CancellationPending
            // on the worker.
            if (this.startCheckWorker != null &&
                this.startCheckWorker.IsBusy)
            {
                this.startCheckWorker.CancelAsync();
            }
        }

        #region Processes

        /// <summary>
        /// GetTuHCRetryNumber
        /// </summary>
        private void GetTuHCRetryNumber()
        {
            // First step of the chain. The reply is handled by OnGetTuHCRetryNumberCompleted.
            this.ProcessMessage(new ReadTuHCRetryNumberRequestMessage(invokeId), this.OnGetTuHCRetryNumberCompleted);
        }

        /// <summary>
        /// On GetTuhcRetryNumber Completed
        /// </summary>
        /// <param name="responseMessage"></param>
        private void OnGetTuHCRetryNumberCompleted(
            DtmResponseMessage responseMessage)
        {
            // The parser writes the device's counter into tuHCRetryNumber through the out
            // parameter, so it is saved before ClearTuHCRetryNumber overwrites it.
            if (this.parseResponse.ParseReadTuHCRetryNumberResponse(
                this.vfResult, responseMessage, out this.tuHCRetryNumber))
            {
                this.ClearTuHCRetryNumber();
            }
            else
            {
                this.ExecutedHasErrorProcess();
            }
        }

        /// <summary>
        /// ClearTuHCRetryNumber
        /// </summary>
        private void ClearTuHCRetryNumber()
        {
            // Writes 0 to the device's retry counter before the check runs. ResetTuHCRetryNumber
            // later writes the saved value back.
            this.ProcessMessage(new WriteTuHCRetryNumberRequestMessage(invokeId, 0), this.OnClearTuHCRetryNumberCompleted);
        }

        /// <summary>
        /// On ClearTuhcRetryNumber Completed
        /// </summary>
        /// <param name="responseMessage"></param>
        private void OnClearTuHCRetryNumberCompleted(
            DtmResponseMessage responseMessage)
        {
            if (this.parseResponse.ParseWriteTuHCRetryNumberResponse(
                this.vfResult, responseMessage))
            {
                this.ExecuteTuhcHealth();
            }
            else
            {
                this.ExecutedHasErrorProcess();
            }
        }

        /// <summary>
        /// ExecuteTuhcHealth
        /// </summary>
        private void ExecuteTuhcHealth()
        {
            this.ProcessMessage(
              new WriteTuHCEnabledRequestMessage(invokeId),
              this.OnWriteTuHCEnableStsCompleted);
        }

        /// <summary>
        /// On WriteTuHCEnableSts Completed
        /// </summary>
        /// <param name="responseMessage"></param>
        private void OnWriteTuHCEnableStsCompleted(
            DtmResponseMessage responseMessage)
        {
            if (this.parseResponse.ParseWriteTuHCEanbledStsResponse(
                this.vfResult, responseMessage))
            {
                // Enabling succeeded, so the next step is to poll until the device reports the
                // check finished.
                this.WaitForTuHCExecutionCompleted();
            }
            else
            {
                this.ExecutedHasErrorProcess();
            }
        }

        private void WaitForTuHCExecutionCompleted()
        {
            this.processWaited = () =>
            {
                // Each round waits 10 ms, resets the event so a signal left over from the previous
                // round cannot release it early, sends the status request, and blocks until a
                // handler calls Set.
                while (!this.gotoNext && !this.executedWaitHasError)
                {
                    Thread.Sleep(10);

                    this.waitHandle.Reset();
                    this.CheckTuHCExecutionStatus();
                    this.waitHandle.WaitOne();
                }

                // The loop exits only when one flag is set. If a read error occurred, the error
                // path is taken even if gotoNext is also true.
                if (!this.gotoNext || this.executedWaitHasError)
                {
                    this.ExecutedHasErrorProcess();

                    return;
                }

                // Waits one second after completion before reading the result.
                Thread.Sleep(1000);

                this.ReadTuHCResult();
            };

            // BeginInvoke runs the loop on a separate delegate call, so its blocking WaitOne does
            // not hold the thread that called WaitForTuHCExecutionCompleted.
            this.processWaited.BeginInvoke(null, null);
        }

        /// <summary>
        /// CheckTuHCExecutionStatus
        /// </summary>
        private void CheckTuHCExecutionStatus()
        {
            this.ProcessMessage(new ReadTuHCEnabledRequestMessage(invokeId), this.OnReadTuHCEnabledStsCompleted);
        }

        /// <summary>
        /// On ReadTuHCEnabledSts Completed
        /// </summary>
        /// <param name="responseMessage"></param>
        private void OnReadTuHCEnabledStsCompleted(
            DtmResponseMessage responseMessage)
        {
            if (this.parseResponse.ParseReadTuHCEanbledStsResponse(
                this.vfResult, responseMessage, out this.tuHCEnableSts))
            {
                // The progress is read only after the enabled status has been parsed. Both values
                // are needed for the completion test.
                this.ProcessMessage(new ReadTuHCProPerRequestMessage(invokeId), this.OnReadTuHCProPerCompleted);
            }
            else
            {
                this.executedWaitHasError = true;
                // Sets the event so the waiting loop wakes up, sees the error flag and stops.
                this.waitHandle.Set();
            }
        }

        /// <summary>
        /// On GetTuHCProgressPercentage Completed
        /// </summary>
        /// <param name="responseMessage"></param>
        private void OnReadTuHCProPerCompleted(
            DtmResponseMessage responseMessage)
        {
            if (this.parseResponse.ParseReadTuHCProgressPercentageResponse(
                this.vfResult, responseMessage, out this.tuHCProgressPercentage))
            {
                // Done means the enable status reads 0, or the progress is 100 or more.
                if (this.tuHCEnableSts == 0 ||
                    this.tuHCProgressPercentage >= 100)
                {
                    // For example, status 1 with progress 60 leaves gotoNext false and the loop
                    // polls again, while status 0 or progress 100 ends it.
                    this.gotoNext = true;
                }
            }
            else
            {
                this.executedWaitHasError = true;
            }

            // Set on both success and failure, so the loop always wakes up after each status and
            // progress read.
            this.waitHandle.Set();
        }

        /// <summary>
        /// Read TuHC Result
        /// </summary>
        private void ReadTuHCResult()
        {
            this.ProcessMessage(
              new CheckTuhcHealthResultRequestMessage(invokeId),
              this.OnReadTuHCResultCompleted);
        }

        /// <summary>
        /// Read through FunctionContext on every access. The parser writes its results into this
        /// object.
        /// </summary>
        private VFResult vfResult
        {
            get { return this.FunctionContext.VFResult; }
        }

        /// <summary>
        /// OnCheckResult
        /// </summary>
        /// <param name="responseMessage"></param>
        private void OnReadTuHCResultCompleted(
            DtmResponseMessage responseMessage)
        {
            if (this.parseResponse.ParseTuHCResultResponse(
                this.vfResult, responseMessage))
            {
                // A failed check reads the alarm details and then the warning details before the
                // counter is restored. Any other result goes straight to the restore.
                if (this.vfResult.TubeHealthCheckResult.Result == VerificationResults.Failed)
                {
                    this.CheckTuHCAlarm();
                }
                else
                {
                    this.ResetTuHCRetryNumber();
                }
            }
            else
            {
                this.ExecutedHasErrorProcess();
            }
        }

        /// <summary>
        /// CheckTuHCAlarm
        /// </summary>
        private void CheckTuHCAlarm()
        {
            this.ProcessMessage(
              new CheckTuHCAlarmRequestMessage(invokeId),
              this.OnCheckTuhcAlarmCompleted);
        }

        /// <summary>
        /// On CheckTuHCAlarm Completed
        /// </summary>
        /// <param name="responseMessage"></param>
        private void OnCheckTuhcAlarmCompleted(
            DtmResponseMessage responseMessage)
        {
            if (this.parseResponse.ParseCheckTuhcAlarmResponse(
                this.vfResult, responseMessage))
            {
                this.CheckTuHCWarning();
            }
            else
            {
                this.ExecutedHasErrorProcess();
            }
        }

        /// <summary>
        /// CheckTuHCWarning
        /// </summary>
        private void CheckTuHCWarning()
        {
            this.ProcessMessage(
              new CheckTuHCWarningRequestMessage(invokeId),
              this.OnCheckTuHCWarningCompleted);
        }

        /// <summary>
        /// On CheckTuHCWarning Completed
        /// </summary>
        /// <param name="responseMessage"></param>
        private void OnCheckTuHCWarningCompleted(
            DtmResponseMessage responseMessage)
        {
            if (this.parseResponse.ParseCheckTuhcWarningResponse(
                this.vfResult, responseMessage))
            {
                this.ResetTuHCRetryNumber();
            }
            else
            {
                this.ExecutedHasErrorProcess();
            }
        }

        /// <summary>
        /// ResetTuHCRetryNumber
        /// </summary>
        private void ResetTuHCRetryNumber()
        {
            // The restore write happens only for a saved non-zero value. If the saved value was 0,
            // the device already holds 0 from ClearTuHCRetryNumber.
            if (this.tuHCRetryNumber.HasValue &&
                this.tuHCRetryNumber.Value != 0)
            {
                this.ProcessMessage(new WriteTuHCRetryNumberRequestMessage(invokeId, this.tuHCRetryNumber.Value), this.OnResetTuHCRetryNumberCompleted);
            }
            else
            {
                // With nothing to restore, the page ends busy and moves on at once.
                this.FunctionContext.EndBusy();

                this.GoNext();
            }

        }

        /// <summary>
        /// On ResetTuhcRetryNumber Completed
        /// </summary>
        /// <param name="responseMessage"></param>
        private void OnResetTuHCRetryNumberCompleted(
            DtmResponseMessage responseMessage)
        {
            if (this.parseResponse.ParseWriteTuHCRetryNumberResponse(
                this.vfResult, responseMessage))
            {
                this.FunctionContext.EndBusy();

                this.GoNext();
            }
            else
            {
                // A failed restore does not stop the wizard. It reports the problem and still
                // moves on.
                this.OnResetTuHCRetryNumberFailed();
            }
        }

        /// <summary>
        /// Reset Verification Retry Number Failed
        /// </summary>
        private void OnResetTuHCRetryNumberFailed()
        {
            // The message includes the saved counter value. This method is reached only after
            // ResetTuHCRetryNumber has checked that the value exists.
            this.FunctionContext.FrameUi.ShowMessageBox(
                string.Format(
                    Rcct4.Dtm.Ui.Verification3.Properties.Resources.Error_Message_FailedToResetTuHCRetryNumber,
                    this.tuHCRetryNumber.Value),
                Rcct4.Dtm.Ui.Verification3.Properties.Resources.Rotamass,
                MessageBoxButton.OK,
                MessageBoxImage.Hand);

            // The page still ends busy and goes to the next page after the error box, so the
            // result is still shown.
            this.FunctionContext.EndBusy();

            this.GoNext();
        }

        /// <summary>
        /// ExecutedHasErrorProcess
        /// </summary>
        private void ExecutedHasErrorProcess()
        {
            // The saved counter is written back once before the wizard ends.
            if (this.tuHCRetryNumber.HasValue &&
                this.tuHCRetryNumber.Value != 0)
            {
                // The field is cleared before the write, so when the reply's handler calls this
                // method again it skips this branch and goes on to the error box. For example, a
                // saved value of 3 is written once, then the second call finds no value. The reply
                // is ignored whether it succeeded or not.
                uint savedRetryNumber = this.tuHCRetryNumber.Value;
                this.tuHCRetryNumber = null;
                this.ProcessMessage(new WriteTuHCRetryNumberRequestMessage(invokeId, savedRetryNumber), response => this.ExecutedHasErrorProcess());

                return;
            }

            // No counter was saved, it was 0, or it has just been restored, so busy ends here
            // before the error box is shown.
            FunctionContext.EndBusy();

            this.FunctionContext.FrameUi.ShowMessageBox(
                Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.VerificationReportGenerationError,
                Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Rotamass,
                MessageBoxButton.OK,
                MessageBoxImage.Hand);

            // Finish ends the wizard instead of going on to the result page.
            this.Finish();
        }

        #endregion
    }
}
