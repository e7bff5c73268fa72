/*
 * Runs the measurement step of pulse output verification. While the page is shown, a background
 * worker writes the selected output's setting value again and again, at most once per five
 * seconds. The Done button is enabled only when the display shows no error and a non-empty
 * measured value. Back and Next cancel that worker and record the intended move in nextAction,
 * which the worker's completion handler then carries out. Done disables the buttons, rolls
 * parameters back through RollBackManager, saves results with VerificationResultsAccess, sets
 * write protection and finishes; Abort asks for confirmation first. A failed rollback or save ends
 * busy state and runs the connection error check.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.PulseOutput
{
    using System;
    using Welbetor.IA.AdvanceFunction.UI;
    using Welbetor.IA.VerificationTool.Datatypes;
    using Welbetor.IA.VerificationTool.UI.Model;
    using Welbetor.IA.VerificationTool.UI.ResultModel;
    using Welbetor.IA.WPF.Toolkit.MVVM;
    using Welbetor.IA.WPF.Toolkit.Navigation;
    using System.Collections.Generic;
    
    public class VerificationResultViewModel : VerificationResultPage
    {
        /// <summary>
        /// Records which move to make once the write worker stops; the completion handler reads it.
        /// </summary>
        private NextAction nextAction = NextAction.None;
        private VerificationResultsAccess resultAccess;
        private PulseOutputSequence pulseOutputSequence;
        /// <summary>
        /// Null until the page is first entered forward, and Back and Next do nothing while it is
        /// null.
        /// </summary>
        private System.ComponentModel.BackgroundWorker writeSettingValueWorker;
        private AOTypes selectedPOType;

        public VerificationResultViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            this.specificActions = new List<YApplicationSpecificActionItemCustom>() 
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back, true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next, false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done, false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, true, true)
            };
        }

        /// <summary>
        /// Invokes custom action
        /// </summary>
        /// <param name="actionId">Action Id</param>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    // Back takes effect only through the worker's completion handler, so nothing
                    // happens when there is no worker or the worker is idle.
                    if (this.writeSettingValueWorker != null)
                    {
                        this.nextAction = NextAction.ToBack;
                        this.CancelWorker();
                    }
                    break;
                case (int)CustomActionIds.Next:
                    if (this.writeSettingValueWorker != null)
                    {
                        this.CancelWorker();
                        this.nextAction = NextAction.ToNext;
                    }
                    break;
                case (int)CustomActionIds.Done:
                    // nextAction is set first so that a later stop of the worker is treated as
                    // intended and only resets nextAction, instead of running the connection error
                    // check.
                    this.nextAction = NextAction.ToDone;
                    this.DoFinishPO();
                    break;
                case (int)CustomActionIds.Abort:
                    this.nextAction = NextAction.ToAbort;
                    this.CancelAction();
                    break;
                default:                    
                    base.InvokeCustomAction(actionId);
                    break;                    
            }
        }

        #region IWizardPage implementaion

        /// <summary>
        /// Gets page Name
        /// </summary>        
        public override string Name
        {
            get
            {
                return Resources.Resources.Setp_Output_Measure;
            }
        }
        #endregion

        #region Properties

        public string Message
        {
            get
            {
                // Inserts the PO setting value into the localized format, so PO must be set before
                // this is read.
                return string.Format(Resources.Resources.Label_PPS_Output, this.PO.SettingValue);
            }
        }

        #endregion

        #region Button Call back

        /// <summary>
        /// Save callback. It first stops the write worker, marking the stop as Done so the
        /// completion handler only resets nextAction. A false result ends busy state and runs the
        /// connection check, and then write protection is set. Its callback ends busy state, runs
        /// the check if setting it failed, re-enables Back and Done, and finishes the wizard.
        /// </summary>
        void OnDataSaveActionPO(bool result, string error)
        {
            if (this.writeSettingValueWorker != null)
            {
                this.nextAction = NextAction.ToDone;
                this.CancelWorker();
            }
            if (!result)
            {
                FunctionContext.Instance.EndBusy();
                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
            }
            this.FunctionContext.WriteProtect.SetWriteProtect((p) =>
                {
                    FunctionContext.Instance.EndBusy();
                    if (!p)
                    {
                        ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                    }

                    //Enable buttons
                    this.EnableButton(CustomActionIds.Back, true);
                    this.EnableButton(CustomActionIds.Done, true);                    
                    this.RaiseFunctionChanged();
                    this.Finish();
                });
        }

        /// <summary>
        /// Workflow of PO Finish button
        /// </summary>        
        private void DoFinishPO()
        {          
            // Busy state stays on until one of the rollback, save or write-protect callbacks calls
            // EndBusy.
            FunctionContext.Instance.StartBusy();
            
            //Disable buttons
            this.EnableButton(CustomActionIds.Back, false);
            this.EnableButton(CustomActionIds.Done, false);
            this.EnableButton(CustomActionIds.Abort, false);
            // Changing an item's Enabled flag does not notify on its own; RaiseFunctionChanged is
            // what publishes the new button states.
            this.RaiseFunctionChanged();

            // Roll back Parameter.
            RollBackManager.RollbackCompleted = new System.EventHandler<SequenceCompletedEventArgs<SequenceResultType>>((s, e) =>
            {
                // The handler is assigned, not added, so it replaces any handler set by an earlier
                // Done. True saves the results. Cancel re-enables Back and Done but leaves Abort
                // disabled. Any other result stops the worker and runs the connection error check.
                if (e.Result == SequenceResultType.True)
                {                    
                    this.resultAccess = new VerificationResultsAccess();
                    this.resultAccess.SaveToDataset(OnDataSaveActionPO);
                }
                else if (e.Result == SequenceResultType.Cancel)
                {
                    FunctionContext.Instance.EndBusy();

                    //Enable buttons
                    this.EnableButton(CustomActionIds.Back, true);
                    this.EnableButton(CustomActionIds.Done, true);
                    this.RaiseFunctionChanged();
                }
                else
                {
                    if (this.writeSettingValueWorker != null)
                    {
                        this.nextAction = NextAction.ToDone;
                        this.CancelWorker();
                    }
                    FunctionContext.Instance.EndBusy();
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();                    
                }
            });
            // The handler is set before the rollback starts so that the rollback's completion
            // reaches it.
            RollBackManager.StartRollBackParameter();
        }

        private void CancelAction()
        {
            System.Action uiAction = delegate()
            {
                // Abort message Box
                if (FunctionContext.Instance.UIFrame.ShowMessageBox(Resources.Resources.Message_Abort, Resources.Resources.Caption_Abort, System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Warning) == System.Windows.MessageBoxResult.OK)
                {
                    // Confirming cancels the process and, if a worker exists, stops it with
                    // ToAbort so the completion handler only resets nextAction; declining clears
                    // nextAction.
                    this.ProcessCancel();
                    if (this.writeSettingValueWorker != null)
                    {
                        this.nextAction = NextAction.ToAbort;
                        this.CancelWorker();
                    }
                }
                else
                {
                    this.nextAction = NextAction.None;
                }
            };

            // Started through BeginInvoke, so InvokeCustomAction returns before the user answers
            // the abort prompt.
            uiAction.BeginInvoke(null, null);
        }
        #endregion

        #region WizardPage Override method

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);

            //Enable/Disable Done button
            this.OnRefreshDoneButton();

            // Writing restarts each time the page is entered forward, after the Done button state
            // has been set from the current display.
            this.StartWriteSettingValue();
        }

        /// <summary>
        /// The body is empty, so arriving through OnBack neither calls the base method nor starts
        /// writing.
        /// </summary>
        public override void OnBack(IWizardPage from)
        {
        }

        #endregion

        #region Workflow

        private void StartWriteSettingValue()
        {
            // Any previous worker is asked to stop before the field is replaced; the old worker
            // keeps its completion handler and still reports when it ends.
            CancelWorker();

            writeSettingValueWorker = new System.ComponentModel.BackgroundWorker()
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };

            writeSettingValueWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(OnProgressWorkerDoWork);
            writeSettingValueWorker.RunWorkerCompleted +=
                new System.ComponentModel.RunWorkerCompletedEventHandler(OnProgressWorkerRunWorkerCompleted);

            writeSettingValueWorker.RunWorkerAsync();
        }

        void OnProgressWorkerDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // AO1 maps to output 1, and any other selection maps to output 2.
            pulseOutputSequence = new PulseOutputSequence() 
            {
                SelectPO = this.SelectedPOType == AOTypes.AO1 ? (ushort)1 : (ushort)2
            };

            // lastTime starts at the loop start, so the first write happens only after more than
            // five seconds.
            DateTime currentTime = System.DateTime.Now;
            DateTime lastTime = currentTime;
            bool isCanWriteNext = true;
            // The completion callback allows the next write. True or Cancel restarts the
            // five-second wait from the latest loop timestamp, while any other result sets
            // e.Cancel and ends the loop. Example: a write sent at 5.01 s that completes at 5.8 s
            // makes the next write go out after about 10.8 s.
            pulseOutputSequence.WriteSequenceCompleted = new System.EventHandler<SequenceCompletedEventArgs<SequenceResultType>>((s1, e1) => 
            {
                isCanWriteNext = true;
                if (e1.Result == SequenceResultType.True)
                {                    
                    lastTime = currentTime;
                }
                else if (e1.Result == SequenceResultType.Cancel)
                {
                    lastTime = currentTime;
                }
                else
                {
                    e.Cancel = true;
                }
            });
            // The loop ends only when e.Cancel is set, either by a pending cancellation or by a
            // failed write; it polls every 10 ms.
            while (!e.Cancel)
            {
                if (((System.ComponentModel.BackgroundWorker)sender).CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                else
                {
                    currentTime = System.DateTime.Now;
                    if (currentTime - lastTime > new TimeSpan(0, 0, 5))
                    {
                        // isCanWriteNext keeps at most one write outstanding, so a slow write
                        // delays the next one instead of overlapping it.
                        if (isCanWriteNext)
                        {
                            isCanWriteNext = false;
                            this.pulseOutputSequence.WritePOSetttingValueInTesting(this.PO.SettingValue);      
                        }                        
                    }
                }
                System.Threading.Thread.Sleep(10);
            }
        }

        void OnProgressWorkerRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                if (nextAction == NextAction.ToBack)
                {
                    this.GoBack();                    
                }
                else if (nextAction == NextAction.ToNext)
                {
                    this.GoNext();                    
                }
                else if (nextAction == NextAction.ToDone)
                {
                    this.nextAction = NextAction.None;
                }
                else if (nextAction == NextAction.ToAbort)
                {
                    this.nextAction = NextAction.None;
                }
                else
                {
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
            }
            else
            {
                // Reached only when DoWork ends without setting e.Cancel, such as through an
                // exception.
                this.FunctionContext.FunctionCloseEvent = null;                
            }
        }

        private void CancelWorker()
        {
            // CancelAsync is called only on a busy worker; an idle or missing worker is left
            // alone.
            if (this.writeSettingValueWorker != null
                && this.writeSettingValueWorker.IsBusy)
            {
                this.writeSettingValueWorker.CancelAsync();
            }            
        }

        public AOTypes SelectedPOType 
        {
            get 
            { 
                return this.selectedPOType; 
            }
            set 
            {
                this.selectedPOType = value; 
            }
        }

        public string SeletedPulseOutputName
        {
            get
            {
                // Any value other than AO1 is shown as the second pulse output.
                if (this.SelectedPOType == AOTypes.AO1)
                {
                    return Resources.Resources.Label_PO1;
                }
                else
                {
                    return Resources.Resources.Label_PO2;
                }
            }
        }

        void EnableButton(CustomActionIds actionId, bool enabled)
        {
            // Looks the item up by id and ignores an id with no matching item; callers call
            // RaiseFunctionChanged afterwards to publish the change.
            var actionItem = this.specificActions.Find(delegate(YApplicationSpecificActionItemCustom item)
            {
                return item.ID == (int)actionId;
            });
            if (actionItem != null)
            {
                actionItem.Enabled = enabled;
            }
        }
        #endregion

        #region AO Verification display result

        /// <summary>
        /// Result item for the selected output; DisplayPO wraps it and Message reads its
        /// SettingValue.
        /// </summary>
        public AnalogOutputItemResult PO { set; get; }

        private POVerificationDisplayResult displayPO;

        public POVerificationDisplayResult DisplayPO
        {
            get
            {
                // Created and subscribed once, so each property change reaches
                // OnDisplayAOPropertyChanged a single time. Later reads only rebind ResultData
                // when PO has been replaced.
                if (displayPO == null)
                {
                    displayPO = new POVerificationDisplayResult();
                    displayPO.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnDisplayAOPropertyChanged);
                }
                if (displayPO.ResultData != PO)
                {
                    displayPO.ResultData = PO;
                }
                return displayPO;
            }
        }
        #endregion
        #region Change Done Button status
        void OnRefreshDoneButton()
        {
            // Done is enabled only when there is no error and the measured value is non-empty, and
            // Abort is set to the opposite. Example: HasError false with MeasuredValue set turns
            // Done on and Abort off, while an empty value turns Done off and Abort on.
            bool enable = true;
            if (DisplayPO.HasError)
            {
                enable = false;
            }
            if (string.IsNullOrEmpty(DisplayPO.MeasuredValue))
            {
                enable = false;
            }
            this.EnableButton(CustomActionIds.Done, enable);
            this.EnableButton(CustomActionIds.Abort, !enable);
            this.RaiseFunctionChanged();
        }

        void OnDisplayAOPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only measured-value changes re-evaluate the buttons; other properties, including the
            // error state on its own, do not trigger a refresh here.
            if (e.PropertyName == "MeasuredValue" || e.PropertyName == "MeasuredValueCPM")
            {
                this.OnRefreshDoneButton();
            }
        }
        #endregion

        /// <summary>
        /// Each value is assigned singly and compared by equality in the completion handler.
        /// </summary>
        [System.Flags]
        public enum NextAction
        { 
            None = 0,
            ToBack = 1,
            ToNext = 2,
            ToDone = 4,
            ToAbort = 5
        }

    }
}
