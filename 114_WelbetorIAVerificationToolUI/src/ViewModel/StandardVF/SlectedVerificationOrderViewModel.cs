/*
 * Runs the wizard page where the user starts a standard verification in flow or no-flow mode, or
 * skips ahead. Either start command marks the page busy, disables Abort and the start commands,
 * and asks for write protection to be released. It then confirms with the user on a background
 * delegate and reads the device's verification-execution value through a fresh StandardVFSequence.
 * Depending on that value, the page writes the verification model, or first confirms and writes
 * "not execution". Every branch ends by clearing the busy state, re-enabling Abort and the
 * commands, and then moving on, staying put, or returning the UI to its initialized state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    public class SlectedVerificationOrderViewModel : WizardPageBase
    {
        /// <summary>
        /// Builds the action bar once, based on whether any verification result has been recorded
        /// yet. The two lists differ only in the fourth constructor argument passed for the Skip
        /// action.
        /// </summary>
        public SlectedVerificationOrderViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Stores the result on FunctionContext so it is shared beyond this page, and also uses
            // it to pick the action list below.
            FunctionContext.IsVerificationInitialStatus = GetInitialStatus();
            if (FunctionContext.IsVerificationInitialStatus)
            {
                specificActions = new List<YApplicationSpecificActionItemCustom>
                {
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, 
                    Resources.Resources.Label_Back, Resources.Resources.Label_Back,false, true),

                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next,
                    Resources.Resources.Label_Next, Resources.Resources.Label_Next,false, true),

                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip,
                    Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, true),

                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, 
                    Resources.Resources.Label_Done, Resources.Resources.Label_Done, false, true),
                    
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort,
                    Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, true, true)
                };
            }
            else
            {
                specificActions = new List<YApplicationSpecificActionItemCustom>
                {
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, 
                    Resources.Resources.Label_Back, Resources.Resources.Label_Back,false, true),

                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next,
                    Resources.Resources.Label_Next, Resources.Resources.Label_Next,false, true),

                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip,
                    Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, true, true),

                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, 
                    Resources.Resources.Label_Done, Resources.Resources.Label_Done, false, true),
                    
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort,
                    Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, true, true)
                };
            }
        }

        /// <summary>
        /// Members are compared by their exact integer value in InvokeCustomAction and
        /// EnableDisableButton, never combined as bit masks.
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            None = 0,
            Back = 1,
            Next = 2,
            Skip = 4,
            Done = 5,
            Abort = 8
        }

        /// <summary>
        /// Maps action-bar IDs to wizard navigation. Back calls Finish and Abort calls Cancel. IDs
        /// with no case here, including Next and Done, fall to the base implementation, except that
        /// Next has an empty case and so does nothing on this page.
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)SlectedVerificationOrderViewModel.CustomActionIds.Back:
                    Finish();
                    break;
                case (int)SlectedVerificationOrderViewModel.CustomActionIds.Next:
                    break;
                // The jump distance depends on whether a display is installed, matching the target
                // that SkipMessage names. For example, from page ID 5 the wizard skips to 8 with a
                // display, or to 9 without one.
                case (int)SlectedVerificationOrderViewModel.CustomActionIds.Skip:
                    if (VerificationToolResult.Instance.IsDisplayIntalled)
                    {
                        Skip(ID + 3);
                    }
                    else
                    {
                        Skip(ID + 4);
                    }
                    break;
                case (int)SlectedVerificationOrderViewModel.CustomActionIds.Abort:
                    Cancel();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Returns true only when all four totals are still NotTest: circuit flow, circuit no-flow,
        /// device status and connection status. Any single recorded result makes it false.
        /// </summary>
        private bool GetInitialStatus()
        {
            bool isInitialStatus = false;
            if (VerificationToolResult.Instance.GetCircuitTotalResult().FlowResult == VerificationResults.NotTest
                && VerificationToolResult.Instance.GetCircuitTotalResult().NoFlowResult == VerificationResults.NotTest
                && VerificationToolResult.Instance.GetDeviceStatusTotalResult().Result == VerificationResults.NotTest
                && VerificationToolResult.Instance.GetConnectionStatusTotalResult().Result == VerificationResults.NotTest)
            {
                isInitialStatus = true;
            }

            return isInitialStatus;
        }

        public override string Name
        {
            get { return Resources.Resources.Standard_Step_SelectVerificationOrder; }
        }

        /// <summary>
        /// Label text for the skip target, chosen by the same display check that InvokeCustomAction
        /// uses to pick the jump distance.
        /// </summary>
        public string SkipMessage
        {
            get
            {
                if (VerificationToolResult.Instance.IsDisplayIntalled)
                {
                    return Resources.Resources.Label_Skip_To_LCD_Test;
                }
                else
                {
                    return Resources.Resources.Label_Skip_To_Physical_Appearance;
                }
            }
        }

        /// <summary>
        /// Created lazily on first access and then reused, so bindings always get the same command
        /// instance.
        /// </summary>
        private RelayCommand startStandardFlowCommand;

        public ICommand StartStandardFlowCommand
        {
            get
            {
                return startStandardFlowCommand ?? (startStandardFlowCommand = new RelayCommand(p => OnStartStandardFlow(p), p => OnCanStartStandardFlow(p)));
            }
        }

        /// <summary>
        /// Shared guard for both start commands: set when either flow or no-flow starts, and
        /// cleared on every exit path. It prevents a second start while one is still running.
        /// </summary>
        private bool isStartFlowNoFlow = false;

        private bool OnCanStartStandardFlow(object parameter)
        {
            return !isStartFlowNoFlow;
        }

        /// <summary>
        /// Posts a requery to the dispatcher so that the start commands' CanExecute is
        /// re-evaluated. This matters because the guard is reset inside callbacks and background
        /// delegates, where WPF would not notice the change on its own.
        /// </summary>
        private void AsyCommandRefresh()
        {
            FunctionContext.Dispatcher.BeginInvoke((System.Action)(() =>
            {
                CommandManager.InvalidateRequerySuggested();
            }), null);
        }

        /// <summary>
        /// Starts flow-mode verification. The mode is recorded both on this page (as sbyte) and on
        /// a new sequence (as ushort) before write protection is released.
        /// </summary>
        private void OnStartStandardFlow(object parameter)
        {
            FunctionContext.StartBusy();
            isStartFlowNoFlow = true;
            EnableDisableButton(CustomActionIds.Abort, false);
            RaiseFunctionChanged();
            VerificationModel = (sbyte)VerificationModeType.Flow;
            standardVFSequence = new StandardVFSequence();
            standardVFSequence.VerificationMode = (ushort)VerificationModeType.Flow;
            // The callback receives the release result. Only True continues; Cancel just restores
            // the page, and any other result also resets the UI to its initialized state.
            FunctionContext.WriteProtect.ReleaseWriteProtect((result) =>
            {
                if (result.Result == SequenceResultType.True)
                {
                    // The confirmation runs in a delegate started with BeginInvoke, so the
                    // callback returns without waiting for the user's answer.
                    System.Action Start = delegate
                    {
                        if (FunctionContext.UIFrame.ShowMessageBox(
                            Resources.Resources.Label_ContinueVerificationFlow,
                            Resources.Resources.Label_Start_VF,
                            System.Windows.MessageBoxButton.YesNo,
                            System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.Yes)
                        {
                            // The busy state is not ended here, because ProcessBeforeBuiltinVF and
                            // its callbacks end it on every path they take.
                            ProcessBeforeBuiltinVF(true);
                        }
                        else
                        {
                            // On No, this undoes everything the command set at its start: the
                            // guard, the busy state, the disabled Abort, and the disabled
                            // commands.
                            isStartFlowNoFlow = false;
                            FunctionContext.EndBusy();
                            EnableDisableButton(CustomActionIds.Abort, true);
                            RaiseFunctionChanged();
                            AsyCommandRefresh();
                        }
                    };
                    Start.BeginInvoke(null, null);
                }
                else if (result.Result == SequenceResultType.Cancel)
                {
                    FunctionContext.EndBusy();
                    isStartFlowNoFlow = false;
                    EnableDisableButton(CustomActionIds.Abort, true);
                    RaiseFunctionChanged();
                    AsyCommandRefresh();
                }
                else
                {
                    FunctionContext.EndBusy();
                    isStartFlowNoFlow = false;
                    EnableDisableButton(CustomActionIds.Abort, true);
                    RaiseFunctionChanged();
                    AsyCommandRefresh();
                    ConnectionErrorMessageUtility.ReturnInitailezedUI();
                }
            });
        }

        /// <summary>
        /// Same lazy-creation pattern as the flow command, but bound to the no-flow handlers.
        /// </summary>
        private RelayCommand startStandardNoFlowCommand;

        public ICommand StartStandardNoFlowCommand
        {
            get
            {
                return startStandardNoFlowCommand ?? (startStandardNoFlowCommand = new RelayCommand(p => OnStartStandardNoFlow(p), p => OnCanStartStandardNoFlow(p)));
            }
        }

        private bool OnCanStartStandardNoFlow(object parameter)
        {
            return !isStartFlowNoFlow;
        }
        /// <summary>
        /// Mirrors OnStartStandardFlow but uses no-flow mode and its own confirmation text. It
        /// passes false to ProcessBeforeBuiltinVF, so a successful write skips pages instead of
        /// calling GoNext.
        /// </summary>
        private void OnStartStandardNoFlow(object parameter)
        {
            FunctionContext.StartBusy();
            isStartFlowNoFlow = true;
            EnableDisableButton(CustomActionIds.Abort, false);
            RaiseFunctionChanged();
            VerificationModel = (sbyte)VerificationModeType.NoFlow;
            standardVFSequence = new StandardVFSequence();
            standardVFSequence.VerificationMode = (ushort)VerificationModeType.NoFlow;
            FunctionContext.WriteProtect.ReleaseWriteProtect((result) =>
            {
                if (result.Result == SequenceResultType.True)
                {
                    System.Action Start = delegate
                    {
                        if (FunctionContext.UIFrame.ShowMessageBox(
                            Resources.Resources.Label_ContinueVerificationNoFlow,
                            Resources.Resources.Label_Start_VF,
                            System.Windows.MessageBoxButton.YesNo,
                            System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.Yes)
                        {
                            ProcessBeforeBuiltinVF(false);
                        }
                        else
                        {
                            FunctionContext.EndBusy();
                            isStartFlowNoFlow = false;
                            EnableDisableButton(CustomActionIds.Abort, true);
                            RaiseFunctionChanged();
                            AsyCommandRefresh();
                        }
                    };
                    Start.BeginInvoke(null, null);
                }
                else if (result.Result == SequenceResultType.Cancel)
                {
                    FunctionContext.EndBusy();
                    isStartFlowNoFlow = false;
                    EnableDisableButton(CustomActionIds.Abort, true);
                    RaiseFunctionChanged();
                    AsyCommandRefresh();
                }
                else
                {
                    FunctionContext.EndBusy();
                    isStartFlowNoFlow = false;
                    EnableDisableButton(CustomActionIds.Abort, true);
                    RaiseFunctionChanged();
                    AsyCommandRefresh();
                    ConnectionErrorMessageUtility.ReturnInitailezedUI();
                }
            });
        }

        /// <summary>
        /// Holds the chosen mode as a signed byte, assigned from VerificationModeType when a start
        /// command runs.
        /// </summary>
        private sbyte verificationModel;

        public sbyte VerificationModel { get { return verificationModel; } set { verificationModel = value; } }

        /// <summary>
        /// Replaced with a new instance on every start, so its completion handlers belong only to
        /// the current run.
        /// </summary>
        private StandardVFSequence standardVFSequence;

        /// <summary>
        /// Looks up the action by its enum value and changes its Enabled state. If no action has
        /// that ID, the call does nothing.
        /// </summary>
        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            YApplicationSpecificActionItemCustom action = specificActions.Find(item => item.ID == (int)actionId);
            if (action != null)
            {
                action.Enabled = enabled;
            }
        }

        /// <summary>
        /// Returns the negation of GetInitialStatus, so it is true once at least one of the four
        /// totals is no longer NotTest.
        /// </summary>
        public bool IsInitialStatus
        {
            get
            {
                return !GetInitialStatus();
            }
        }

        /// <summary>
        /// The read handler is assigned before ProcessReadVFExecution is called, so a completion
        /// raised by that call already has a handler to reach.
        /// </summary>
        private void ProcessBeforeBuiltinVF(bool isFlow)
        {
            standardVFSequence.ReadVFExecutionCompleted = (s, e) =>
            {
                // A failed read goes to the final else branch, which restores the page and resets
                // the UI to its initialized state.
                if (e.Result)
                {
                    int valueVFExecution = 0;
                    valueVFExecution = standardVFSequence.GetVerificationExecutionValue();
                    // A value of 1 requires the user to confirm with OK before "not execution" is
                    // written. A value of 0 writes the verification model directly. Any other
                    // value is handled as an error.
                    if (valueVFExecution == 1)
                    {
                        if (FunctionContext.Instance.UIFrame.ShowMessageBox(
                            Welbetor.IA.VerificationTool.Resources.Resources.Message_Verificating,
                            Welbetor.IA.VerificationTool.Resources.Resources.Caption_Verification_Tool,
                            System.Windows.MessageBoxButton.OKCancel,
                            System.Windows.MessageBoxImage.Warning) == System.Windows.MessageBoxResult.OK)
                        {
                            // The write's completion is routed to ProcessSequenceComplete, which
                            // carries the flow/no-flow choice through to navigation.
                            standardVFSequence.ReadWriteSequenceCompleted = (s1, e1) =>
                            {
                                ProcessSequenceComplete(e1.Result, isFlow);
                            };
                            standardVFSequence.WriteVerificationNotExecution();
                        }
                        else
                        {
                            // Choosing Cancel in the warning restores the page without resetting
                            // the UI, the same way a No answer does in the start commands.
                            FunctionContext.EndBusy();
                            isStartFlowNoFlow = false;
                            EnableDisableButton(CustomActionIds.Abort, true);
                            RaiseFunctionChanged();
                            AsyCommandRefresh();
                        }
                    }
                    else if (valueVFExecution == 0)
                    {
                        standardVFSequence.ReadWriteSequenceCompleted = (s1, e1) =>
                        {
                            ProcessSequenceComplete(e1.Result, isFlow);
                        };
                        standardVFSequence.WriteVerificationModel();
                    }
                    else
                    {
                        FunctionContext.EndBusy();
                        isStartFlowNoFlow = false;
                        EnableDisableButton(CustomActionIds.Abort, true);
                        RaiseFunctionChanged();
                        AsyCommandRefresh();
                        ConnectionErrorMessageUtility.ReturnInitailezedUI();
                    }
                }
                else
                {
                    FunctionContext.EndBusy();
                    isStartFlowNoFlow = false;
                    EnableDisableButton(CustomActionIds.Abort, true);
                    RaiseFunctionChanged();
                    AsyCommandRefresh();
                    ConnectionErrorMessageUtility.ReturnInitailezedUI();
                }
            };
            standardVFSequence.ProcessReadVFExecution();
        }

        /// <summary>
        /// Always restores the guard, busy state, Abort and commands first, then acts on the write
        /// result. On True, flow mode goes to the next page and no-flow mode jumps two pages (for
        /// example, from ID 5 to 7). Cancel leaves the page as it is. Any other result resets the
        /// UI to its initialized state.
        /// </summary>
        private void ProcessSequenceComplete(SequenceResultType result, bool isFlow)
        {
            FunctionContext.EndBusy();
            isStartFlowNoFlow = false;
            EnableDisableButton(CustomActionIds.Abort, true);
            RaiseFunctionChanged();
            AsyCommandRefresh();
            if (result == SequenceResultType.True)
            {
                if (isFlow)
                {
                    GoNext();
                }
                else
                {
                    Skip(ID + 2);
                }
            }
            else if (result == SequenceResultType.Cancel)
            {
            }
            else
            {
                ConnectionErrorMessageUtility.ReturnInitailezedUI();
            }
        }
    }
}
