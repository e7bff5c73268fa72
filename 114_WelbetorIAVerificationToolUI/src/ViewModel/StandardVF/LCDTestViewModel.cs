/*
 * Drives the LCD test step of the standard verification wizard. It starts the test on the device,
 * polls the test status on a background worker until the device reports the test has ended, and
 * stores the user's check result when the page is left by Next or Abort. Start and stop each go
 * through a StandardVFSequence whose completion callback is assigned just before the call. That
 * callback restores the IsStartLCD and IsWriteCompleted flags, which gate both commands, and ends
 * the busy state. The ID of the page the wizard came from decides where Back leads and how a
 * connection error is reported.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using Welbetor.IA.VerificationTool.UI.Model;
    using Welbetor.IA.WPF.Toolkit;
    using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
    using Welbetor.IA.WPF.Toolkit.Navigation;

    public class LCDTestViewModel : WizardPageBase
    {
        /// <summary>
        /// Values are cast to int and used as the IDs of the action items in specificActions, which
        /// InvokeCustomAction and EnableDisableButton match against.
        /// </summary>
        [FlagsAttribute]
        public enum CustomActionIds
        {
            None = 0x0,
            Back = 0x1,
            Next = 0x2,
            Skip = 0x4,
            Done = 0x5,
            Abort = 0x8
        }

        /// <summary>
        /// ID of the page this one was reached from, set in OnNext; it is compared with
        /// StartVerification to choose the Back behaviour and the connection error handling.
        /// </summary>
        public int pageID;

        /// <summary>
        /// OnStopLCDTest replaces this with a new instance, so later status reads and result
        /// storage go to whichever instance is current.
        /// </summary>
        private StandardVFSequence standardVFSequence = new StandardVFSequence();

        /// <summary>
        /// Backing field of SelectedCheckResult; while it holds NotExecuted, the getter refills it
        /// from the stored LCD display result.
        /// </summary>
        public Welbetor.IA.VerificationTool.Datatypes.VerificationResults selectedCheckResult;

        private RelayCommand startLCDTestCommand;

        private bool isLCDTestNotExecute;

        /// <summary>
        /// True while no test is running; together with isWriteCompleted it decides which of the
        /// start and stop commands can execute.
        /// </summary>
        private bool isStartLCD = true;

        /// <summary>
        /// False while a start or stop request is waiting for its completion callback, which
        /// disables both commands.
        /// </summary>
        private bool isWriteCompleted = true;

        /// <summary>
        /// Polling worker, created anew by each successful start; it is cancelled by stop, by a
        /// status read that reports the end or fails, or by the function close handler.
        /// </summary>
        BackgroundWorker worker;

        /// <summary>
        /// Written by both the worker loop and the status callback; it is true while a status read
        /// is outstanding, so the loop issues at most one read at a time.
        /// </summary>
        private bool isReading = false;

        private RelayCommand stopLCDTestCommand;

        public VerificatingOptions Options { get; internal set; }

        private string ImagePath = "LCD.png";

        private DisplayImageInOtherWindowOperation reOpenImageOperation;

        private RelayCommand reOpenImageCommand;

        public LCDTestViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // The two action lists differ only in the fourth argument of the Next item: it is
            // false while the stored LCD display result is still NotExecuted, and true once an
            // earlier result exists.
            if (Model.VerificationToolResult.Instance.LcdDisplayResult.Result == Datatypes.VerificationResults.NotExecuted)
            {
                this.specificActions = new List<YApplicationSpecificActionItemCustom>
                {
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back,Resources.Resources.Label_Back, Resources.Resources.Label_Back, true, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next,Resources.Resources.Label_Next, Resources.Resources.Label_Next, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip,Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done,false,true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort,true,true)
                };
            }
            else
            {
                this.specificActions = new List<YApplicationSpecificActionItemCustom>
                {
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back,Resources.Resources.Label_Back, Resources.Resources.Label_Back, true, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next,Resources.Resources.Label_Next, Resources.Resources.Label_Next, true, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip,Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done,false,true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort,true,true)
                };
            }
        }

        /// <summary>
        /// Next and Abort first copy SelectedCheckResult into the sequence, so the chosen result is
        /// stored before the page is left; IDs this switch does not handle, such as Skip and Done,
        /// go to the base implementation.
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    // When coming from the start step, Back returns there directly; otherwise
                    // GoBackAction finishes with Options.NextPage set to that step.
                    if (this.pageID == (int)StandardFlowVerificationSteps.StartVerification)
                    {
                        this.GoBackTo((int)StandardFlowVerificationSteps.StartVerification);
                    }
                    else
                    {
                        this.GoBackAction();
                    }

                    break;
                case (int)CustomActionIds.Next:
                    this.standardVFSequence.SetLCDTestResult(this.SelectedCheckResult); 
                    this.GoNext();
                    break;
                case (int)CustomActionIds.Abort:
                    this.standardVFSequence.SetLCDTestResult(this.SelectedCheckResult);
                    this.Cancel();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Leaves through Finish after writing StartVerification into Options.NextPage, so Options
        /// must be assigned before Back is used from a page other than the start step.
        /// </summary>
        protected void GoBackAction()
        {
            this.Options.NextPage = (int)StandardFlowVerificationSteps.StartVerification;
            this.Finish();
        }

        /// <summary>
        /// Remembers the ID of the previous page before the base handling runs.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            pageID = from.ID;
            base.OnNext(from);
        }

        public override string Name
        {
            get
            {
                return Resources.Resources.Standard_Step_LCDTest;
            }
        }

        /// <summary>
        /// Reading falls back to the stored LCD display result while no choice has been made. Any
        /// set to a value other than NotExecuted enables Next and calls RaiseFunctionChanged, even
        /// when the value is unchanged and no property change is raised.
        /// </summary>
        public Welbetor.IA.VerificationTool.Datatypes.VerificationResults SelectedCheckResult
        {
            get
            {
                if (this.selectedCheckResult == Datatypes.VerificationResults.NotExecuted)
                {
                    this.selectedCheckResult = Model.VerificationToolResult.Instance.LcdDisplayResult.Result;
                }

                return this.selectedCheckResult;
            }

            set
            {
                if (this.selectedCheckResult != value)
                {
                    this.selectedCheckResult = value;
                    this.RaisePropertyChanged("SelectedCheckResult");
                }

                if (this.selectedCheckResult != Datatypes.VerificationResults.NotExecuted)
                {
                    this.EnableDisableButton(CustomActionIds.Next, true);
                    this.RaiseFunctionChanged();
                }
            }
        }
        /// <summary>
        /// Gets StartLCDTestCommand
        /// </summary>
        public ICommand StartLCDTestCommand
        {
            get
            {
                if (this.startLCDTestCommand == null)
                {
                    // Created once on first read; its CanExecute follows OnCanStartLCDTest.
                    this.startLCDTestCommand = new RelayCommand(p => this.OnStartLCDTest(p), p => this.OnCanStartLCDTest(p));
                }

                return this.startLCDTestCommand;
            }
        }

        /// <summary>
        /// Check can run LCDTest.
        /// </summary>
        /// <param name="parameter">The parameter of method.</param>
        /// <returns>will return can run LCDTest.</returns>
        private bool OnCanStartLCDTest(object parameter)
        {
            // Example: when idle (true, true) start is allowed; while a request is pending (any,
            // false) it is blocked; during a running test (false, true) it is blocked and stop is
            // allowed instead.
            return this.IsStartLCD && this.IsWriteCompleted;
        }

        public bool IsLCDTestNotExecute
        {
            get
            {
                return this.isLCDTestNotExecute;
            }

            set
            {
                this.isLCDTestNotExecute = value;
                this.RaisePropertyChanged("IsLCDTestNotExecute");
            }
        }

        /// <summary>
        /// Action when click LCD Test Command
        /// </summary>
        /// <param name="parameter">The parameter of method</param>
        private void OnStartLCDTest(object parameter)
        {
            // Sets busy, clears both flags and asks WPF to re-query CanExecute, so start and stop
            // both stay disabled until the callback runs.
            FunctionContext.Instance.StartBusy();
            this.IsStartLCD = false;
            this.IsWriteCompleted = false;
            CommandManager.InvalidateRequerySuggested();
            // The callback is assigned before StartLCDTest is called, so the completion of this
            // request reaches it.
            this.standardVFSequence.ReadWriteSequenceCompleted =
                (object s, SequenceCompletedEventArgs<SequenceResultType> e) =>
                {
                    FunctionContext.Instance.EndBusy();
                    this.IsWriteCompleted = true;
                    // On success the close handler is set to cancel the polling worker if it is
                    // still running, and then polling starts; IsStartLCD stays false, so the stop
                    // command becomes available.
                    if (e.Result == SequenceResultType.True)
                    {
                        if (this.FunctionContext != null)
                        {
                            this.FunctionContext.FunctionCloseEvent = (sClose, eClose) =>
                            {
                                if (this.worker != null && this.worker.IsBusy)
                                {
                                    this.worker.CancelAsync();
                                }
                            };
                        }

                        this.StartWorker();
                    }
                    else if (e.Result == SequenceResultType.Cancel)
                    {
                        // After a cancelled start, start is allowed again and no error is shown.
                        this.IsStartLCD = true;
                    }
                    else
                    {
                        this.IsStartLCD = true;
                        if (pageID == (int)(StandardFlowVerificationSteps.StartVerification))
                        {
                            // The message box runs through a delegate BeginInvoke, so this
                            // callback does not wait for the user; only an OK answer returns to
                            // the start step.
                            Action action = () => { if (FunctionContext.Instance.UIFrame.ShowMessageBox(Resources.Resources.Message_Connection_Error_Return_Initailezed, Resources.Resources.Caption_Verification_Tool, MessageBoxButton.OK, MessageBoxImage.Hand) == MessageBoxResult.OK) { this.GoBackTo((int)(StandardFlowVerificationSteps.StartVerification)); } };
                            action.BeginInvoke(null, null);
                        }
                        else
                        {
                            ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                        }
                    }
                    // The re-query is marshalled onto the dispatcher's thread and run
                    // synchronously after the flags above are updated, so the command buttons
                    // reflect the new state.
                    this.FunctionContext.Dispatcher.Invoke((Action)(() =>
                        {
                            CommandManager.InvalidateRequerySuggested();
                        }));
                };
            this.standardVFSequence.StartLCDTest();
        }

        private void StartWorker()
        {
            // A new worker is created for each start, with cancellation enabled so that
            // CancelAsync sets CancellationPending for the polling loop.
            this.worker = new BackgroundWorker() { WorkerSupportsCancellation = true };
            this.worker.DoWork += new DoWorkEventHandler(this.OnWorkerDoWork);
            // The completion handler clears FunctionCloseEvent once the loop exits.
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnWorkerRunWorkerCompleted);
            this.worker.RunWorkerAsync();
        }

        /// <summary>
        /// A true result with IsLCDTestNotExecute false means the test is still running, so
        /// isReading is cleared and the loop issues the next read; in every other case polling
        /// stops by cancelling the worker.
        /// </summary>
        private void OnReadLCDTestStatusCompleted(object sender, SequenceCompletedEventArgs<bool> e)
        {
            if (e.Result == true)
            {
                if (this.standardVFSequence.IsLCDTestNotExecute == false)
                {
                    this.isReading = false;
                }
                else
                {
                    // The test is reported as ended: the flag is copied to the view and start is
                    // allowed again. isReading stays true, so no further read is issued before the
                    // loop sees the cancel.
                    this.IsLCDTestNotExecute = this.standardVFSequence.IsLCDTestNotExecute;
                    this.IsStartLCD = true;
                    // BeginInvoke queues the re-query without waiting, unlike the synchronous
                    // Invoke in the start and stop callbacks.
                    this.FunctionContext.Dispatcher.BeginInvoke((Action)(() =>
                                        {
                                            CommandManager.InvalidateRequerySuggested();
                                        }));
                    this.worker.CancelAsync();
                }
            }
            else
            {
                // A failed read stops polling and reports the connection error in the same way as
                // a failed start.
                this.worker.CancelAsync();
                if (pageID == (int)(StandardFlowVerificationSteps.StartVerification))
                {
                    Action action = () => { if (FunctionContext.Instance.UIFrame.ShowMessageBox(Resources.Resources.Message_Connection_Error_Return_Initailezed, Resources.Resources.Caption_Verification_Tool, MessageBoxButton.OK, MessageBoxImage.Hand) == MessageBoxResult.OK) { this.GoBackTo((int)(StandardFlowVerificationSteps.StartVerification)); } };
                    action.BeginInvoke(null, null);
                }
                else
                {
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread and reassigns the callback before each read. With the 10 ms
        /// sleep, a read that completes at time t is followed by the next JudgeLCDTestStatus call
        /// within about 10 ms, until CancellationPending is set.
        /// </summary>
        private void OnWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            this.isReading = false;
            do
            {
                if (!this.isReading)
                {
                    this.standardVFSequence.ReadLCDTestStatusCompleted = this.OnReadLCDTestStatusCompleted;
                    this.isReading = true;
                    this.standardVFSequence.JudgeLCDTestStatus();
                }

                Thread.Sleep(10);
            }
            while (this.worker.CancellationPending != true);
        }

        private void OnWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Polling has ended, so closing the function no longer needs to cancel a worker.
            this.FunctionContext.FunctionCloseEvent = null;
        }
        /// <summary>
        /// Gets StopLCDTestCommand
        /// </summary>
        public ICommand StopLCDTestCommand
        {
            get
            {
                if (this.stopLCDTestCommand == null)
                {
                    this.stopLCDTestCommand = new RelayCommand(p => this.OnStopLCDTest(p), p => this.OnCanStopLCDTest(p));
                }

                return this.stopLCDTestCommand;
            }
        }

        public bool IsStartLCD
        {
            get
            {
                return isStartLCD;
            }

            set
            {
                this.isStartLCD = value;
                this.RaisePropertyChanged("IsStartLCD");
            }
        }

        public bool IsWriteCompleted
        {
            get
            {
                return isWriteCompleted;
            }

            set
            {
                this.isWriteCompleted = value;
                this.RaisePropertyChanged("IsWriteCompleted");
            }
        }

        /// <summary>
        /// Check can run stop LCDTest.
        /// </summary>
        /// <param name="parameter">The parameter of method.</param>
        /// <returns>will return can stop LCDTest.</returns>
        private bool OnCanStopLCDTest(object parameter)
        {
            // Allowed only during a running test with no pending request: IsStartLCD false and
            // IsWriteCompleted true.
            return !this.IsStartLCD && this.IsWriteCompleted;
        }

        /// <summary>
        /// Action when click Stop LCD Test Command
        /// </summary>
        /// <param name="parameter">The parameter of method</param>
        private void OnStopLCDTest(object parameter)
        {
            // The worker is null until the first successful start.
            if (this.worker != null)
            {
                this.worker.CancelAsync();
            }
            // Disables both commands until the stop completes, leaving IsStartLCD unchanged.
            this.IsWriteCompleted = false;
            CommandManager.InvalidateRequerySuggested();
            FunctionContext.Instance.StartBusy();
            // A fresh sequence receives the stop request, and its completion callback is assigned
            // before StopLCDTest is called.
            this.standardVFSequence = new StandardVFSequence();
            this.standardVFSequence.ReadWriteSequenceCompleted = (object s, SequenceCompletedEventArgs<SequenceResultType> e) =>
                {
                    FunctionContext.Instance.EndBusy();
                    // Any completion, including failure, returns to the idle state in which only
                    // start can execute.
                    this.IsStartLCD = true;
                    this.IsWriteCompleted = true;
                    this.FunctionContext.Dispatcher.Invoke((Action)(() =>
                    {
                        CommandManager.InvalidateRequerySuggested();
                    }));
                    // Back and Abort are enabled, and Next only when a check result other than
                    // NotExecuted is selected.
                    this.EnableDisableButton(CustomActionIds.Back, true);
                    if (SelectedCheckResult != Datatypes.VerificationResults.NotExecuted)
                    {
                        this.EnableDisableButton(CustomActionIds.Next, true);
                    }
                    this.EnableDisableButton(CustomActionIds.Abort, true);
                    RaiseFunctionChanged();
                    // Only a False result takes the connection error path; other results end here.
                    if (e.Result == SequenceResultType.False)
                    {
                        if (pageID == (int)(StandardFlowVerificationSteps.StartVerification))
                        {
                            Action action = () => { if (FunctionContext.Instance.UIFrame.ShowMessageBox(Resources.Resources.Message_Connection_Error_Return_Initailezed, Resources.Resources.Caption_Verification_Tool, MessageBoxButton.OK, MessageBoxImage.Hand) == MessageBoxResult.OK) { this.GoBackTo((int)(StandardFlowVerificationSteps.StartVerification)); } };
                            action.BeginInvoke(null, null);
                        }
                        else
                        {
                            ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                        }
                    }
                };
            this.standardVFSequence.StopLCDTest();
        }

        /// <summary>
        /// Looks up the action item whose ID equals the enum value; an ID with no matching item in
        /// the list is ignored.
        /// </summary>
        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            YApplicationSpecificActionItemCustom itemCancel = this.specificActions.Find(item => item.ID == (int)actionId);
            if (itemCancel != null)
            {
                itemCancel.Enabled = enabled;
            }
        }
        /// <summary>
        /// Gets ReOpenImageCommand
        /// </summary>
        public RelayCommand ReOpenImageCommand
        {
            get
            {
                if (this.reOpenImageCommand == null)
                {
                    this.reOpenImageCommand = new RelayCommand(p => this.ReOpenImage(p));
                }

                return this.reOpenImageCommand;
            }
        }
        public void ReOpenImage(object parameter)
        {
            // A new operation is created on every call with the LCD image file name, and is then
            // asked to reopen the image with the command parameter.
            reOpenImageOperation = new DisplayImageInOtherWindowOperation(this.ImagePath);
            reOpenImageOperation.ReOpenImageCommand(parameter);
        }
    }
}
