/*
 * A wizard page that ends a standard verification run. It lists the shared result's circuit,
 * device-status, connection-status and indicator results, and shows the latest flow and no-flow
 * times found in them. Next goes to the following page when a display is installed and otherwise
 * calls Skip with ID + 2. Back sets Options.NextPage to 0 and finishes the wizard. Re-verification
 * creates a StandardVFSequence and reads its execution value, which may prompt the user, then
 * writes either the model or a not-execution flag. On success it goes back one page; isDone blocks
 * the re-verify command while the sequence runs.
 */
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    public class VerificationResultViewModel : WizardPageBase
    {
        /// <summary>
        /// These numbers are the IDs in specificActions and the values InvokeCustomAction switches
        /// on; Skip and Done have no case there and fall to the base implementation.
        /// </summary>
        [Flags]
        public enum CustomActionIds : int
        {
            None = 0,
            Back = 1,
            Next = 2,
            Skip = 4,
            Done = 5,
            Abort = 8
        }

        /// <summary>
        /// True while a re-verification sequence is running; the command's CanExecute returns its
        /// negation.
        /// </summary>
        private bool isDone;

        /// <summary>
        /// Passed on as the VerificationMode of each StandardVFSequence that OnReReVerificate
        /// creates.
        /// </summary>
        private ushort verificationModel;

        public IList<StandardVerificationResult> CircuitResults { get; private set; }

        public IList<StandardVerificationResult> DeviceStatusResults { get; private set; }

        public IList<StandardVerificationResult> ConnectionStatusResults { get; private set; }

        public IList<StandardVerificationResult> IndicatorCheckResults { get; private set; }

        RelayCommand reVerificateCommand;

        StandardVFSequence standardVFSequence;

        public VerificationResultViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            specificActions = new List<YApplicationSpecificActionItemCustom>
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip,false,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done,false,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort)
            };
            new StandardVFSequence();
            CircuitResults = new List<StandardVerificationResult>();
            // CircuitResults and DeviceStatusResults end up holding the lists the shared result
            // returns, not the empty lists created just before.
            CircuitResults = VerificationToolResult.Instance.CircuitVerificationResults;
            DeviceStatusResults = new List<StandardVerificationResult>();
            DeviceStatusResults = VerificationToolResult.Instance.DeviceStatusResults;
            ConnectionStatusResults = new List<StandardVerificationResult>();
            // The connection and indicator results are single objects, so each is wrapped in a
            // one-element list; this lets the same max-time helpers scan all four groups.
            ConnectionStatusResults.Add(VerificationToolResult.Instance.ConnectStatusResults);
            IndicatorCheckResults = new List<StandardVerificationResult>();
            IndicatorCheckResults.Add(VerificationToolResult.Instance.IndicatorStatusResults);
        }

        public bool IsDispInstall
        {
            get
            {
                return VerificationToolResult.Instance.IsDisplayIntalled;
            }
        }

        public string SkipMessage
        {
            get
            {
                // This uses the same IsDisplayIntalled test as NextAction, so the label matches
                // where Next will actually lead.
                if (IsDispInstall)
                {
                    return Resources.Resources.Label_Next_To_LCD_Test;
                }
                else
                {
                    return Resources.Resources.Label_Next_To_Physical_Appearance;
                }
            }
        }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
        }

        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);
        }

        /// <summary>
        /// Must be set before Back is invoked, because Back writes Options.NextPage.
        /// </summary>
        public VerificatingOptions Options { get; set; }

        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    // Back does not call GoBack; it sets NextPage to 0 and finishes the wizard,
                    // which leaves the choice of next page to the code that reads Options.
                    Options.NextPage = 0;
                    Finish();

                    break;
                case (int)CustomActionIds.Next:
                    NextAction();
                    break;
                case (int)CustomActionIds.Abort:
                    Cancel();
                    break;

                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        private void NextAction()
        {
            if (VerificationToolResult.Instance.IsDisplayIntalled)
            {
                GoNext();
            }
            else
            {
                // Without a display, Next jumps two pages ahead: for example, from page ID 3 it
                // calls Skip(5), which passes over page 4.
                Skip(ID + 2);
            }
        }

        public override string Name
        {
            get { return Resources.Resources.Standard_Step_VerificationCompleted; }
        }

        public ushort VerificationModel
        {
            get { return verificationModel; }
            set { verificationModel = value; }
        }

        public ICommand ReVerificateCommand
        {
            get
            {
                // Created once; CanExecute is false while isDone is true, so the command cannot
                // start a second sequence.
                return reVerificateCommand ??
                    (reVerificateCommand = new RelayCommand((p) =>
                        {
                            OnReReVerificate(p);
                        }, (p) =>
                        {
                            return OnCanReVerificate(p);
                        }));
            }
        }

        private bool OnCanReVerificate(object parameter)
        {
            return !isDone;
        }

        private void OnReReVerificate(object parameter)
        {
            // A fresh sequence is used for each run, carrying the current VerificationModel.
            standardVFSequence = new StandardVFSequence() { VerificationMode = VerificationModel };

            FunctionContext.StartBusy();
            // Set before the sequence starts so the command is blocked for the whole run; it is
            // cleared again on a user cancel or in ProcessSequenceComplete.
            isDone = true;
            EnableAllButtonToFalse();
            ProcessBeforeBuiltinVF();
        }

        public string FlowOrNoFlowCompletedMessage
        {
            get
            {
                // StandardFlowWizard gets Label_NoFlow_Completed; StandardNoFlowWizard and any
                // other provider get Label_Flow_Completed.
                if (Wizard.PageProvider is StandardFlowWizard)
                {
                    return Resources.Resources.Label_NoFlow_Completed;
                }
                else if (Wizard.PageProvider is StandardNoFlowWizard)
                {
                    return Resources.Resources.Label_Flow_Completed;
                }
                else
                {
                    return Resources.Resources.Label_Flow_Completed;
                }
            }
        }

        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            YApplicationSpecificActionItemCustom item = specificActions.Find(p => p.ID == (int)actionId);
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }

        private void EnableAllButtonToFalse()
        {
            // Only Next, Skip and Abort are switched; Back and Done keep their state.
            EnableDisableButton(CustomActionIds.Next, false);
            EnableDisableButton(CustomActionIds.Skip, false);
            EnableDisableButton(CustomActionIds.Abort, false);
            RaiseFunctionChanged();
        }

        private void EnableAllButtonToTrue()
        {
            EnableDisableButton(CustomActionIds.Next, true);
            EnableDisableButton(CustomActionIds.Skip, true);
            EnableDisableButton(CustomActionIds.Abort, true);
            RaiseFunctionChanged();
        }

        DateTime flowlastDatetime = DateTime.MinValue;
        public string FlowLastTime
        {
            get
            {
                // The fold starts from the field's previous value, so across repeated reads the
                // shown time never moves backward.
                flowlastDatetime = GetFlowMaxLasttime(CircuitResults, flowlastDatetime);
                flowlastDatetime = GetFlowMaxLasttime(DeviceStatusResults, flowlastDatetime);
                flowlastDatetime = GetFlowMaxLasttime(ConnectionStatusResults, flowlastDatetime);
                flowlastDatetime = GetFlowMaxLasttime(IndicatorCheckResults, flowlastDatetime);
                // IsShowFlow reads the field this getter has just updated, so the change is raised
                // here; IsShowFlow stays false until FlowLastTime has been read and has found a
                // time later than DateTime.MinValue.
                RaisePropertyChanged("IsShowFlow");
                // Example: times 10:00 and 10:05 across the groups, with a field still at
                // MinValue, give "(" plus 10:05's ToString() plus ")".
                return string.Format("(" + flowlastDatetime.ToString() + ")");
            }
        }

        DateTime noFlowlastDatetime = DateTime.MinValue;
        public string NoFlowLastTime
        {
            get
            {
                noFlowlastDatetime = GetNoFlowMaxLasttime(CircuitResults, noFlowlastDatetime);
                noFlowlastDatetime = GetNoFlowMaxLasttime(DeviceStatusResults, noFlowlastDatetime);
                noFlowlastDatetime = GetNoFlowMaxLasttime(ConnectionStatusResults, noFlowlastDatetime);
                noFlowlastDatetime = GetNoFlowMaxLasttime(IndicatorCheckResults, noFlowlastDatetime);
                // IsShowNoFlow reads the field this getter has just updated, so the change is
                // raised here.
                RaisePropertyChanged("IsShowNoFlow");
                return string.Format("(" + noFlowlastDatetime.ToString() + ")");
            }
        }

        public bool IsShowFlow
        {
            get
            {
                // MinValue is the starting value, so true means at least one read found a later
                // time.
                if (flowlastDatetime != DateTime.MinValue)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsShowNoFlow
        {
            get
            {
                if (noFlowlastDatetime != DateTime.MinValue)
                {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// Returns the newest FlowLastTime in results, but never earlier than lastTime. An empty
        /// list returns lastTime, so one empty group in the chain keeps the running value.
        /// </summary>
        private DateTime GetFlowMaxLasttime(IList<StandardVerificationResult> results, DateTime lastTime)
        {
            // Example: lastTime 09:00 with results at 08:00 and 10:00 returns 10:00; with only
            // 08:00 it returns 09:00. results must not be null.
            DateTime maxdatetime = lastTime;
            if (results.Count > 0)
            {
                foreach (StandardVerificationResult r in results)
                {
                    if (maxdatetime < r.FlowLastTime)
                    {
                        maxdatetime = r.FlowLastTime;
                    }
                }
                if (maxdatetime < lastTime)
                {
                    maxdatetime = lastTime;
                }
            }
            return maxdatetime;
        }

        /// <summary>
        /// Same rule as GetFlowMaxLasttime, using NoFlowLastTime. An empty list also returns
        /// lastTime here.
        /// </summary>
        private DateTime GetNoFlowMaxLasttime(IList<StandardVerificationResult> results, DateTime lastTime)
        {
            DateTime maxdatetime = lastTime;
            if (results.Count > 0)
            {
                foreach (StandardVerificationResult r in results)
                {
                    if (maxdatetime < r.NoFlowLastTime)
                    {
                        maxdatetime = r.NoFlowLastTime;
                    }
                }
                if (maxdatetime < lastTime)
                {
                    maxdatetime = lastTime;
                }
            }
            return maxdatetime;
        }

        private void ProcessBeforeBuiltinVF()
        {
            // The callback is attached before ProcessReadVFExecution starts the read, so the
            // result of that read is handled here.
            standardVFSequence.ReadVFExecutionCompleted =
               (s, e) =>
               {
                   if (e.Result)
                   {
                       int verificationexecution = 0;
                       verificationexecution = standardVFSequence.GetVerificationExecutionValue();
                       // An execution value of 1 asks the user before writing the not-execution
                       // flag, 0 writes the model directly, and any other value, like a failed
                       // read, calls ReturnInitailezedUI.
                       if (verificationexecution == 1)
                       {
                           if (Welbetor.IA.VerificationTool.UI.FunctionContext.Instance.UIFrame.ShowMessageBox(
                               Resources.Resources.Message_Verificating,
                               Resources.Resources.Caption_Verification_Tool,
                               MessageBoxButton.OKCancel,
                               MessageBoxImage.Exclamation)
                               == MessageBoxResult.OK)
                           {
                               // Both write paths end in ProcessSequenceComplete, which clears
                               // busy and re-enables the buttons.
                               standardVFSequence.ReadWriteSequenceCompleted = (s1, e1) => { ProcessSequenceComplete(e1.Result); };
                               standardVFSequence.WriteVerificationNotExecution();
                           }
                           else
                           {
                               // When the user declines, the run ends here without writing
                               // anything, and the page returns to its idle state.
                               this.FunctionContext.EndBusy();
                               isDone = false;
                               EnableAllButtonToTrue();
                           }
                       }
                       else if (verificationexecution == 0)
                       {
                           standardVFSequence.ReadWriteSequenceCompleted = (s1, e1) => { ProcessSequenceComplete(e1.Result); };
                           standardVFSequence.WriteVerificationModel();
                       }
                       else
                       {
                           ConnectionErrorMessageUtility.ReturnInitailezedUI(Wizard);
                       }
                   }
                   else
                   {
                       ConnectionErrorMessageUtility.ReturnInitailezedUI(Wizard);
                   }
               };
            standardVFSequence.ProcessReadVFExecution();
        }
        private void ProcessSequenceComplete(SequenceResultType result)
        {
            // Busy, isDone and the buttons are reset for every outcome before the result is
            // examined.
            this.FunctionContext.EndBusy();
            isDone = false;
            EnableAllButtonToTrue();
            if (result == SequenceResultType.True)
            {
                // On success the wizard moves back one page.
                GoBack();
            }
            else if (result == SequenceResultType.Cancel)
            {
                // A cancelled sequence leaves the user on this page with the buttons already
                // re-enabled.
                return;
            }
            else
            {
                // Any other outcome goes to the connection-error check, which may close the
                // verification tool.
                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
            }
        }

    }
}
