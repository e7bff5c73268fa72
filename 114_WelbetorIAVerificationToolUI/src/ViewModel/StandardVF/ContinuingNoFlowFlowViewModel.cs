/*
 * Wizard page shown after the no-flow verification step ends, letting the user run the flow
 * verification next or repeat the no-flow run. Both paths mark FunctionContext busy, disable the
 * page buttons and hand a new StandardVFSequence to the base class's ProcessBeforeBuiltinVF. They
 * differ in VerificationMode and in the flag passed along. Next first asks for confirmation on a
 * background delegate. The isDone flag stops a re-verification from starting while that prompt is
 * pending.
 */
using System;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    public class ContinuingNoFlowFlowViewModel : ContinuingVerificationViewModel
    {
        /// <summary>
        /// Created on the first read of ReVerificateCommand and reused afterwards.
        /// </summary>
        RelayCommand reVerificateCommand;
        StandardVFSequence standardVFSequence;
        public ContinuingNoFlowFlowViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        public override void InvokeCustomAction(int actionId)
        {
            // Action ids not handled here fall through to the base page.
            switch ((CustomActionIds)actionId)
            {
                case CustomActionIds.Back:
                    GoBackAction();
                    break;
                case CustomActionIds.Cancel:
                    this.Cancel();
                    break;
                case CustomActionIds.Next:
                    OnNext();
                    break;
                case CustomActionIds.SkipToManual:
                    SkipToManualVerification();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }
        public ICommand ReVerificateCommand
        {
            get
            {
                if (this.reVerificateCommand == null)
                {
                    reVerificateCommand = new RelayCommand(
                        p => this.OnReReVerificate(p),
                        p => this.OnCanReVerificate(p));
                }
                return this.reVerificateCommand;
            }
        }

        bool OnCanReVerificate(object parameter)
        {
            // Enabled only while isDone is false; OnNext sets it true before prompting.
            return !isDone;
        }

        void OnReReVerificate(object parameter)
        {
            this.FunctionContext.StartBusy();
            EnableAllButtonToFalse();
            // Mode 0 repeats the no-flow verification, and the flag passed is true.
            this.standardVFSequence = new StandardVFSequence() { VerificationMode = 0 };

            ProcessBeforeBuiltinVF(standardVFSequence, true);
        }

        void OnNext()
        {
            this.FunctionContext.StartBusy();
            this.isDone = true;
            EnableAllButtonToFalse();

            // Runs through delegate BeginInvoke, so the prompt and the start of the flow run
            // happen on a thread-pool thread, not the caller's.
            Action action = () =>
            {
                if (this.FunctionContext.UIFrame.ShowMessageBox(Resources.Resources.Label_ContinueVerificationFlow, Resources.Resources.Label_Start_VF, MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                {

                    // Mode 1 starts the flow verification, and the flag passed is false.
                    this.standardVFSequence = new StandardVFSequence() { VerificationMode = 1 };
                    ProcessBeforeBuiltinVF(standardVFSequence, false);                   

                }
                else
                {
                    // On "No" the page returns to its idle state: EndBusy releases waiters and
                    // clearing isDone re-enables the re-verification command.
                    this.FunctionContext.EndBusy();
                    this.isDone = false;
                    EnableAllButtonToTrue();
                }
            };

            // Returns at once; the click handler does not wait for the user's answer.
            action.BeginInvoke(null, null);
        }

        public string CurrentFlowNoFlowCompleted
        {
            get { return Resources.Resources.Label_NoFlow_Completed; }
        }

        public string NextFlowNoFlow
        {
            get { return Resources.Resources.Label_NoFlow_Run_To_Flow; }
        }
    }
}
