/*
 * Runs a wizard page that drives a built-in verification on the device, reads device information
 * alongside it, and moves on once both are done. OnNext creates the sequence through the subclass,
 * hooks the function-close event and starts the main BackgroundWorker. That worker's DoWork polls
 * verification status every five seconds and reads device-info items between polls, then finishes
 * the verification, reads the remaining items and reads service-mode parameters. A second worker
 * moves a time-based progress bar toward the sequence's maximum time, which is cut short when the
 * real verification percentage reaches 100. Back, Skip and Abort record a NextAction that the main
 * worker's completion handler reads to choose where to go.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.UI.Model;
using Res = Welbetor.IA.VerificationTool.Resources.Resources;

//Namespace base on Dtm.AdvanceFunction
using AdvanceFunction = Welbetor.IA.AdvanceFunction.UI;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    /// <summary>
    /// Subclasses only supply CreateStandardVFSequence, which OnNext calls on every entry to the
    /// page, so each run works on a fresh sequence object.
    /// </summary>
    public abstract class VerificatingViewModel : WizardPageBase
    {
        public VerificatingViewModel(Welbetor.IA.WPF.Toolkit.Navigation.Wizard wizard, int id)
            : base(wizard, id)
        {
            // The two button lists differ only in the first flag of the Skip entry: false while
            // FunctionContext reports the initial verification status, true otherwise. Every other
            // entry is the same in both lists.
            if (FunctionContext.IsVerificationInitialStatus)
            {
                this.specificActions = new List<YApplicationSpecificActionItemCustom>()
                {
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Res.Label_Back, Res.Label_Back, true, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Res.Label_Next, Res.Label_Next,false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Res.Label_Skip, Res.Label_Skip, false,  true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Res.Label_Done, Res.Label_Done,false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Res.Label_Abort, Res.Label_Abort, true, true)
                };
            }
            else
            {
                this.specificActions = new List<YApplicationSpecificActionItemCustom>()
                {
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Res.Label_Back, Res.Label_Back, true, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Res.Label_Next, Res.Label_Next,false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Res.Label_Skip, Res.Label_Skip, true,  true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Res.Label_Done, Res.Label_Done,false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Res.Label_Abort, Res.Label_Abort, true, true)
                };
            }
        }

        #region CustomAction

        /// <summary>
        /// Custom Action IDs of this page (button numbers)
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            /// <summary>
            /// None
            /// </summary>
            None = 0,
            /// <summary>
            /// Back button id
            /// </summary>
            Back = 1,
            /// <summary>
            /// Next button id
            /// </summary>
            Next = 2,
            /// <summary>
            /// Skip button id
            /// </summary>
            Skip = 4,
            /// <summary>
            /// Done button id
            /// </summary>
            Done = 5,
            /// <summary>
            /// Abort button id
            /// </summary>
            Abort = 8,
        }

        /// <summary>
        /// Invokes the custom action.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        public override void InvokeCustomAction(int actionId)
        {
            // Back and Skip act only once the main worker exists, that is after OnNext. They
            // record the intent in nextAction and cancel the workers, and the main worker's
            // completion handler then does the navigation. Abort records its intent too, but does
            // its own work through CancelAction.
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    if (worker != null)
                    {
                        // Must be set before cancelling, because OnWorkerRunWorkerCompleted reads
                        // nextAction to decide what a cancelled run means.
                        this.nextAction = NextAction.ToBack;
                        CancelWorker();
                        CancelProgress();
            }
                    break;

                case (int)CustomActionIds.Abort:
                    // With ToAbort, the worker's completion handler only resets nextAction, since
                    // CancelAction's own sequence callback handles the abort.
                    this.nextAction = NextAction.ToAbort;
                    CancelAction();
                    
                    break;

                case (int)CustomActionIds.Skip:
                    if (worker != null)
                    {
                        this.nextAction = NextAction.ToSkip;
                        CancelProgress();
                        CancelWorker();
                    }
                    break;

                default:
                    // Next, Done and any other id go to the base page.
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }
        #endregion

        #region overriding propertiess

        /// <summary>
        /// Sets the name of the wizard page.
        /// </summary>
        /// <value>The name of the wizard page.</value>
        /// <returns>The name of the wizard page.</returns>
        public override string Name
        {
            get
            {
                // Page title shown by the wizard; the same for this page and its subclasses.
                return Res.Standard_Step_RunningVerification;
            }
        }

        #endregion

        #region CancelAction

        /// <summary>
        /// Cancels the action.
        /// </summary>
        private void CancelAction()
        {
            // The confirmation dialog and the write run on a thread-pool thread through the
            // delegate's BeginInvoke. The caller returns at once, and the main worker keeps
            // running until the write completes.
            new Action(() =>
            {
                // Only OK proceeds; any other answer leaves the verification running.
                if (FunctionContext.Instance.UIFrame.ShowMessageBox(Res.Message_Abort,
                                               Res.Caption_Abort,
                                                MessageBoxButton.OKCancel,
                                                MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                {
                    this.FunctionContext.StartBusy();
                    // Assigning replaces any completion handler set earlier on the sequence, so
                    // this one alone receives the result of the write started below.
                    this.standardVFSequence.ReadWriteSequenceCompleted = new EventHandler<SequenceCompletedEventArgs<SequenceResultType>>((s1, e1) =>
                        {
                            this.FunctionContext.EndBusy();

                            // True runs ProcessCancel; Cancel does nothing further; any other
                            // result goes to the connection error check.
                            if (e1.Result == SequenceResultType.True)
                            {
                                ProcessCancel();

                            }
                            else if (e1.Result != SequenceResultType.Cancel)
                            {
                                //show popup for device connect error
                                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                            }
                            // Both workers are cancelled whatever the result. Because nextAction
                            // is still ToAbort, the main worker's completion only resets it.
                            CancelProgress();
                            CancelWorker();
                        });
                    this.standardVFSequence.ProcessWriteVerificationNotExecution();
                }
                else
                {
                    // With the intent cleared, a later cancellation of the worker is handled like
                    // any other failure rather than as an abort.
                    this.nextAction = NextAction.None;
                }
            }).BeginInvoke(null, null);
        }

        #endregion

        #region progress bar

        /// <summary>
        /// Gets or sets the remaint time.
        /// </summary>
        /// <value>The remaint time.</value>
        public string RemaintTime
        {
            get
            {
                return this.remaintTime;
            }
            set
            {
                this.remaintTime = value;
                this.RaisePropertyChanged("RemaintTime");
            }
        }

        /// <summary>
        /// Gets or sets the remaint time percent.
        /// </summary>
        /// <value>The remaint time percent.</value>
        public string RemaintTimePercent
        {
            get
            {
                return this.remaintTimePercent;
            }
            set
            {
                this.remaintTimePercent = value;
                this.RaisePropertyChanged("RemaintTimePercent");
            }
        }

        /// <summary>
        /// Gets or sets the progress percentage.
        /// </summary>
        /// <value>The progress percentage.</value>
        public double ProgressPercentage
        {
            get
            {
                return this.progressPercentage;
            }
            set
            {
                this.progressPercentage = value;
                this.RaisePropertyChanged("ProgressPercentage");
            }
        }

        /// <summary>
        /// Worker for the time-driven progress bar; each StartProgress call replaces it.
        /// </summary>
        private BackgroundWorker progressWorker;

        /// <summary>
        /// Starts the progress worker.
        /// </summary>
        private void StartProgress()
        {
            // Cleared before starting so the new loop runs. CancelProgress only asks the previous
            // worker to stop and does not wait for it.
            progressDone = false;
            CancelProgress();
            this.progressWorker = new BackgroundWorker();
            this.progressWorker.WorkerReportsProgress = true;
            this.progressWorker.WorkerSupportsCancellation = true;
            this.progressWorker.DoWork += new DoWorkEventHandler(OnProgressWorkerDoWork);
            this.progressWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnProgressWorkerRunWorkerCompleted);
            this.progressWorker.ProgressChanged += new ProgressChangedEventHandler(OnProgressWorkerProgressChanged);
            this.progressWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Called when [progress worker do work].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        private void OnProgressWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Progress is reported in thousandths of a percent of progressMaxtime seconds, so
            // 100000 means the maximum time has passed.
            DateTime now = DateTime.Now;
            DateTime start = now;
            DateTime tmpSetProgressTime = now;

            while (!e.Cancel && !progressDone)
            {
                if (this.progressWorker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                now = DateTime.Now;
                // Recomputes only after more than 10 ms have passed; the loop itself sleeps 10 ms
                // per pass.
                if (now - tmpSetProgressTime > new TimeSpan(0, 0, 0, 0, 10))
                {
                    double timeoffset = (now - start).TotalSeconds;
                    // Example: progressMaxtime 60 and 30 seconds elapsed give 100000 * 30 / 60 =
                    // 50000, which the handler shows as 50 %.
                    Int32 progress = (Int32)(100000 * timeoffset / progressMaxtime);
                    // While the real verification percentage is below 100 the bar follows elapsed
                    // time; once it reaches 100 the bar is reported full at once.
                    if (VerificattingProgressPercentage < 100f)
                    {
                        this.progressWorker.ReportProgress(progress);
                    }
                    else
                    {
                        this.progressWorker.ReportProgress((Int32)((UInt32)100000));
                    }

                    // The loop ends when elapsed time reaches progressMaxtime, even if the
                    // verification has not reached 100. Otherwise it ends only on cancellation or
                    // when progressDone is set.
                    if (progress >= 100000)
                    {
                        break;
                    }

                    tmpSetProgressTime = now;
                }

                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Called when [progress worker progress changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ProgressChangedEventArgs"/> instance containing the event data.</param>
        private void OnProgressWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int progressPercentage = e.ProgressPercentage;
            // Converts back from thousandths: 50000 becomes 50.0.
            ProgressPercentage = (double)progressPercentage / 1000;
            if (ProgressPercentage <= 100)
            {
                RemaintTimePercent = string.Format(Res.Time_Remaining_Percent, ProgressPercentage);
                // Remaining seconds are the unelapsed share of the maximum time, e.g. 60 * (100 -
                // 50) / 100 = 30.
                RemaintTime = string.Format(Res.Label_Time_Remaining, progressMaxtime* (100 - ProgressPercentage) / 100);
            }
            else
            {
                // Elapsed time can pass the maximum before the loop breaks, so values above 100
                // are shown as 100 % with nothing remaining.
                RemaintTimePercent = string.Format(Res.Time_Remaining_Percent, 100);
                RemaintTime = string.Format(Res.Label_Time_Remaining, 0);
            }
        }

        /// <summary>
        /// Called when [progress worker run worker completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void OnProgressWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Clears the close hook set in OnNext. After the progress bar stops, closing the
            // function no longer cancels the workers through it.
            this.FunctionContext.FunctionCloseEvent = null;
            // Only a finished run shows the final 100 %; a cancelled bar keeps its last values.
            if (progressDone)
            {
                RemaintTimePercent = string.Format(Res.Time_Remaining_Percent, 100);
                RemaintTime = string.Format(Res.Label_Time_Remaining, 0);
            }
        }

        /// <summary>
        /// Cancels the Progress.
        /// </summary>
        private void CancelProgress()
        {
            // Does nothing when no progress worker exists or it has already stopped. The loop
            // notices the request within about 10 ms.
            if (this.progressWorker != null && this.progressWorker.IsBusy)
            {
                this.progressWorker.CancelAsync();
            }
        }

        #endregion

        #region worker

        /// <summary>
        /// worker.
        /// </summary>
        private BackgroundWorker worker;

        /// <summary>
        /// Starts the worker.
        /// </summary>
        private void StartWorker()
        {
            // Makes a new worker on each call; OnBack re-enters through OnNext, so an earlier
            // worker is never reused.
            this.worker = new BackgroundWorker();
            this.worker.WorkerReportsProgress = true;
            this.worker.WorkerSupportsCancellation = true;
            this.worker.DoWork += new DoWorkEventHandler(OnWorkerDoWork);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnWorkerRunWorkerCompleted);
            this.worker.ProgressChanged += new ProgressChangedEventHandler(OnWorkerProgressChanged);
            this.worker.RunWorkerAsync();
        }

        /// <summary>
        /// Called when [worker do work].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        private void OnWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread in phases: poll the verification while reading device
            // info, finish the verification, read the remaining device items, then read
            // service-mode parameters. Each callback reports failure by setting e.Cancel, which
            // every loop checks. That value becomes e.Cancelled in the completion handler.
            var readDeviceInfo = new ReadDeviceInfoSequence();

            readDeviceInfo.StartRead();
            // isReading is a gate shared with the callbacks. While a request is outstanding the
            // loop issues no other, so status polls and device reads never overlap.
            var isReading = false;
            DateTime now = DateTime.Now;
            DateTime start = now;
            DateTime timeChanged = start;
            isReading = true;
            timeChanged = start;
            // A sequence error only stops the progress bar; the worker itself stops when a
            // callback reports false.
            standardVFSequence.SequenceError = (s, args) =>
            {
                CancelProgress();
            };
            // The first call supplies the starting percentage and the maximum time. Only a
            // successful result starts the progress bar.
            standardVFSequence.ProcessBuiltinginVF(result =>
            {
                if (!result)
                {
                    e.Cancel = true;
                }
                else
                {
                    VerificattingProgressPercentage = standardVFSequence.ProgressPercentage;
                    progressMaxtime = standardVFSequence.MaxTime;
                    StartProgress();
                }

                isReading = false;
            });

            // Loops until cancelled, or until the verification reports 100 % and VfExecutionStatus
            // is true; both conditions are needed to leave normally.
            do
            {
                // Cancellation is checked only while no request is outstanding.
                if (!isReading)
                {
                    if (this.worker.CancellationPending)
                    {
                        e.Cancel = true;
                        CancelProgress();
                        break;
                    }

                    now = DateTime.Now;
                    // Status is polled 5 seconds after the previous poll, the first one 5 seconds
                    // after start. Between polls, each free pass reads the next device item.
                    if (now - timeChanged >= new TimeSpan(0, 0, 5)) // every 5 seconds
                    {
                        isReading = true;
                        timeChanged = now;
                        this.standardVFSequence.ProcessBuiltinginVF(result =>
                        {
                            if (!result)
                            {
                                e.Cancel = true;
                            }
                            
                            isReading = false;
                            // Get Each Time After 5 Seconds
                            VerificattingProgressPercentage = standardVFSequence.ProgressPercentage;
                        });
                    }
                    else if (!readDeviceInfo.IsCompleted)
                    {
                        isReading = true;
                        readDeviceInfo.ReadNextOne(result =>
                        {
                            if (!result)
                            {
                                e.Cancel = true;
                            }
                            isReading = false;
                        });
                    }
                }

                Thread.Sleep(100);
            }
            while (!e.Cancel && (VerificattingProgressPercentage < 100 || !standardVFSequence.VfExecutionStatus));

            // Runs only when the verification reached 100. FinishBuiltinVF is called once, and the
            // loop then waits every 100 ms for its completion callback.
            bool isFinishBuiltinVFCompleted = false;
            bool busyStarted = false;
            while (!isFinishBuiltinVFCompleted && VerificattingProgressPercentage >= 100 && !e.Cancel)
            {
                this.standardVFSequence.SequenceError = (s, args) =>
                    {
                        CancelProgress();
                    };

                // busyStarted makes StartBusy, the IsReading flag and FinishBuiltinVF happen only
                // once, although the loop repeats.
                if (!busyStarted)
                {
                    this.FunctionContext.StartBusy();
                    FunctionContext.Instance.IsReading = true;
                    busyStarted = true;
                    this.standardVFSequence.ReadWriteSequenceCompleted = new EventHandler<SequenceCompletedEventArgs<SequenceResultType>>((s1, e1) =>
                    {
                        // A Cancel result ends the wait without failing the run; any other result
                        // that is not True cancels it.
                        if (e1.Result != SequenceResultType.True && e1.Result != SequenceResultType.Cancel)
                        {
                            e.Cancel = true;
                        }

                        isFinishBuiltinVFCompleted = true;
                    });

                    this.standardVFSequence.FinishBuiltinVF();
                }
                Thread.Sleep(100);

                if (e.Cancel)
                {
                    break;
                }
            }

            // Reads any device items still left, one at a time. IsBusy keeps a new read from
            // starting while the previous one runs.
            while (!readDeviceInfo.IsCompleted && !e.Cancel)
            {
                if (this.worker.CancellationPending)
                {
                    e.Cancel = true;
                    CancelProgress();
                    break;
                }

                if (!readDeviceInfo.IsBusy)
                {

                    if (this.worker.CancellationPending)
                    {
                        e.Cancel = true;
                        CancelProgress();
                        break;
                    }
                    readDeviceInfo.ReadNextOne(result =>
                    {
                        if (!result)
                        {
                            e.Cancel = true;
                        }
                    });
                }

                Thread.Sleep(100);
            }

            bool isReadSucceed = false;
            // Service-mode parameters are read only if nothing has failed so far. A True result
            // builds the device basic info model through VerificationToolResult, and a failed
            // build cancels the run. A Cancel result leaves e.Cancel untouched.
            if (!e.Cancel)
            {
                if (this.worker.CancellationPending)
                {
                    e.Cancel = true;
                    CancelProgress();
                }
                readDeviceInfo.ReadSeviceModeParameters(result0 =>
                {
                    if (result0 == SequenceResultType.True)
                    {
                        isReadSucceed = VerificationToolResult.Instance.MakeDeviceBasicInfoModel();
                        if (!isReadSucceed)
                        {
                            e.Cancel = true;
                        }
                    }
                    else if(result0 == SequenceResultType.Cancel)
                    {
                        // do nothing
                    }
                    else
                    {
                        e.Cancel = true;
                        isReadSucceed = false;
                    }
                });
            }

            // Waits for that read to finish, because the completion handler moves to the next page
            // as soon as DoWork returns uncancelled.
            while (readDeviceInfo.IsBusy && !e.Cancel)
            {
                Thread.Sleep(100);
            }
            // Busy and IsReading are cleared here and again in the completion handler.
            this.FunctionContext.EndBusy();
            FunctionContext.Instance.IsReading = false;
        }

        /// <summary>
        /// Called when [worker progress changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ProgressChangedEventArgs"/> instance containing the event data.</param>
        private void OnWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Re-raises change notifications for the two remaining-time texts.
            this.RaisePropertyChanged("RemaintTime");
            this.RaisePropertyChanged("RemaintTimePercent");
        }

        /// <summary>
        /// Called when [worker run worker completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void OnWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // canceled or failed
            if (e.Cancelled || e.Error != null)
            {
                // NextAction for false
                if (this.nextAction == NextAction.ToBack)
                {
                    // Back: stops the bar and lets GoBackAction do the write, which finishes the
                    // wizard on success.
                    CancelProgress();
                    GoBackAction();
                }
                else if (this.nextAction == NextAction.ToAbort)
                {
                    // Abort is completed by CancelAction's callback, so only the intent is cleared
                    // here.
                    this.nextAction = NextAction.None;
                }
                else if (this.nextAction == NextAction.ToSkip)
                {
                    // Skip ends the verification through ProcessWriteVerificationNotExecution and
                    // goes to the next page only when that returns True. Cancel just stops the
                    // bar; other results go to the connection error check.
                    this.nextAction = NextAction.None;
                    this.FunctionContext.StartBusy();

                    this.standardVFSequence.ReadWriteSequenceCompleted = new EventHandler<SequenceCompletedEventArgs<SequenceResultType>>((s1, e1) =>
                        {
                            this.FunctionContext.EndBusy();

                            if (e1.Result == SequenceResultType.True)
                            {
                                // Marks the bar finished before leaving the page, as on the
                                // success path.
                                progressDone = true;
                                GoNext();   // to next page
                            }
                            else if (e1.Result != SequenceResultType.Cancel)
                            {
                                //show popup for device connect error
                                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                            }
                            CancelProgress();
                        });
                    this.standardVFSequence.ProcessWriteVerificationNotExecution();
                }
                else
                {
                    // No intent was recorded, so the cancellation came from a failed step or a
                    // close request. Busy is cleared and the connection error check runs.
                    this.FunctionContext.EndBusy();
                    FunctionContext.Instance.IsReading = false;
                    CancelProgress();

                    //show popup for device connect error
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
            }
            else
            {
                // Success: every phase finished without e.Cancel being set.
                this.FunctionContext.EndBusy();
                FunctionContext.Instance.IsReading = false;
                // progressDone stops the progress loop and makes its completion handler show 100 %
                // with no time remaining.
                progressDone = true;
                CancelProgress();

                GoNext();   // to next page
            }
        }

        /// <summary>
        /// Cancels the worker.
        /// </summary>
        private void CancelWorker()
        {
            // Only requests cancellation. DoWork notices it at its next check, and those checks
            // are skipped while a request is outstanding.
            if (this.worker != null && this.worker.IsBusy)
            {
                this.worker.CancelAsync();
            }
        }

        #endregion

        /// <summary>
        /// Called when [next].
        /// </summary>
        /// <param name="from">From.</param>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);

            // A fresh sequence per entry means callbacks assigned during an earlier run are not on
            // the sequence this run uses.
            standardVFSequence = CreateStandardVFSequence();

            if (FunctionContext != null)
            {
                // Closing the function cancels both workers; OnProgressWorkerRunWorkerCompleted
                // clears this hook again.
                FunctionContext.FunctionCloseEvent = (s, e) =>
                    {
                        this.CancelWorker();
                        this.CancelProgress();
                    };
            }

            this.StartWorker();
        }

        /// <summary>
        /// Go back action
        /// </summary>
        protected void GoBackAction()
        {
            // Writes through ProcessWriteVerificationNotExecution. On True it sets NextPage to 0
            // in the options and finishes the wizard. Cancel only stops the workers; other results
            // go to the connection error check.
            this.FunctionContext.StartBusy();
            this.standardVFSequence.ReadWriteSequenceCompleted = new EventHandler<SequenceCompletedEventArgs<SequenceResultType>>((s1, e1) =>
                {
                    this.FunctionContext.EndBusy();

                    if (e1.Result == SequenceResultType.True)
                    {
                        Options.NextPage = 0;
                        this.Finish();
                    }
                    else if (e1.Result != SequenceResultType.Cancel)
                    {
                        // show popup for device connect error
                        ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                    }
                    CancelWorker();
                    CancelProgress();
                });
            this.standardVFSequence.ProcessWriteVerificationNotExecution();
        }

        /// <summary>
        /// Called when [back].
        /// </summary>
        /// <param name="from">From.</param>
        public override void OnBack(IWizardPage from)
        {
            // Both percentages are reset because the worker's loops decide when to finish by
            // comparing VerificattingProgressPercentage with 100.
            ProgressPercentage = 0;
            VerificattingProgressPercentage = 0;
            base.OnBack(from);
            // Coming back to this page starts a new verification run through OnNext.
            OnNext(from);
        }

        #region Progress

        /// <summary>
        /// Set on the worker side by the status callbacks; the worker's loops treat 100 or more as
        /// verification done.
        /// </summary>
        private float verificattingProgressPercentage = 0;
        /// <summary>
        /// The progress percentage
        /// </summary>
        public float VerificattingProgressPercentage
        {
            get
            {
                return verificattingProgressPercentage;
            }
            set
            {
                verificattingProgressPercentage = value;

                //Update UI.
                RaisePropertyChanged("VerificattingProgressPercentage");
            }
        }
        #endregion

        /// <summary>
        /// GoBackAction sets Options.NextPage to 0 before finishing the wizard.
        /// </summary>
        public VerificatingOptions Options
        {
            get;
            set;
        }

        /// <summary>
        /// Creates the standard verification sequence.
        /// </summary>
        /// <returns>The standard verification sequence.</returns>
        public abstract StandardVFSequence CreateStandardVFSequence();

        private double progressPercentage;

        private string remaintTime;

        private string remaintTimePercent;

        /// <summary>
        /// Maximum verification time in seconds, taken from the sequence's MaxTime. It starts at 1,
        /// a nonzero divisor for the time-to-progress formula.
        /// </summary>
        private double progressMaxtime = 1;

        /// <summary>
        /// Set by the success paths to stop the progress loop; StartProgress clears it.
        /// </summary>
        private bool progressDone = false;

        /// <summary>
        /// Written by the buttons and CancelAction, and read by OnWorkerRunWorkerCompleted.
        /// </summary>
        private NextAction nextAction = NextAction.None;

        /// <summary>
        /// Created in OnNext. Each path that starts a write reassigns its single completion
        /// delegate.
        /// </summary>
        private StandardVFSequence standardVFSequence;

        /// <summary>
        /// Compared only by equality in this class.
        /// </summary>
        [Flags]
        public enum NextAction
        {
            None = 0
            , ToBack = 1
            , ToSkip = 2
            , ToAbort = 3
        }

        /// <summary>
        /// Looks up the button by its action id and sets Enabled; does nothing when no entry has
        /// that id.
        /// </summary>
        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            var button = this.specificActions.Find(item => item.ID == (int)actionId);
            if (button != null)
            {
                button.Enabled = enabled;
            }
        }
    }
}
