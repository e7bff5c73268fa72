namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Input;
    using Welbetor.IA.AdvanceFunction.UI;
    using Welbetor.IA.Dtm.AdvanceFunction;
    using Welbetor.IA.VerificationTool.Datatypes;
    using Welbetor.IA.VerificationTool.UI.Model;
    using Welbetor.IA.VerificationTool.UI.Views.StandardVF;
    using Welbetor.IA.WPF.Toolkit.MVVM;
    using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
    using Welbetor.IA.WPF.Toolkit.Navigation;

    using Resources = Welbetor.IA.VerificationTool.Resources.Resources;
    using ActionID = ContinuingVerificationViewModel.CustomActionIds;

    /// <summary>
    /// This class is the ViewModel for Flow no flow
    /// </summary>
    public class ContinuingFlowNoFlowViewModel : ContinuingVerificationViewModel
    {
        #region Private Members

        /// <summary>
        /// Private member to ReVerification Button
        /// </summary>
        private RelayCommand reVerificateCommand;

        /// <summary>
        /// Private member to StandardVFSequence class
        /// </summary>
        private StandardVFSequence standardVFSequence;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ContinuingFlowNoFlowViewModel" /> class.
        /// </summary>
        /// <param name="wizard">Instance of Wizard</param>
        /// <param name="id">UnitVerification id</param>
        public ContinuingFlowNoFlowViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets Re-Verification command
        /// </summary>
        public ICommand ReVerificateCommand
        {
            get
            {
                // Created once on first access, so the button keeps binding to the same command
                // instance; re-verification is allowed only while isDone is false.
                return this.reVerificateCommand ?? (this.reVerificateCommand = new RelayCommand(p => this.OnReReVerificate(p), p => this.OnCanReVerificate(p)));
            }
        }

        /// <summary>
        /// Gets the Flow completed message
        /// </summary>
        public string CurrentFlowNoFlowCompleted
        {
            get
            {
                return Resources.Label_Flow_Completed;
            }
        }

        /// <summary>
        /// Gets the Next Flow message
        /// </summary>
        public string NextFlowNoFlow
        {
            get
            {
                return Resources.Label_Flow_Run_To_NoFlow;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method is used to invoke Custom Actions
        /// </summary>
        /// <param name="actionId">Action id</param>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)ActionID.GoBack:
                    this.GoBackAction();
                    break;
                case (int)ActionID.Cancel:
                    this.Cancel();
                    break;
                case (int)ActionID.Next:
                    this.OnNext();
                    break;
                // The ReVerification action goes to SkipToManualVerification, not to the
                // re-verification command handler.
                case (int)ActionID.ReVerification:
                    this.SkipToManualVerification();
                    break;
                default:
                    // Any action id not handled here falls back to the base page's handling.
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        #endregion

        #region Private event Methods

        /// <summary>
        /// This method is used to enable or disable the ReVerification button
        /// </summary>
        /// <param name="parameter">Event argument</param>
        /// <returns>Boolean</returns>
        private bool OnCanReVerificate(object parameter)
        {
            return !this.isDone;
        }

        /// <summary>
        /// This method is used to ReVerify Flow only
        /// </summary>
        /// <param name="parameter">it holds Event's argument</param>
        private void OnReReVerificate(object parameter)
        {
            // Busy state and disabled buttons are set before the sequence starts, so a second
            // click cannot start another run.
            this.FunctionContext.StartBusy();
            this.EnableAllButtonToFalse();
            this.standardVFSequence = new StandardVFSequence();
            // Re-verification mode repeats the flow check; OnNext uses Normal mode to continue to
            // the no-flow check.
            this.standardVFSequence.VerificationMode = (int)VerificationModeType.ReVerification;
            // The second argument is true here and false in OnNext, which separates repeating the
            // flow check from moving on to the no-flow check.
            this.ProcessBeforeBuiltinVF(this.standardVFSequence, true);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This method is used to continue Flow and NoFlow verification sequence
        /// </summary>
        [SuppressMessage("Microsoft.Concurrency", "CA4506:AvoidUsingTaskRunToScheduleIoWorkRule", Justification = "Its used by ISW")]
        private void OnNext()
        {
            this.FunctionContext.StartBusy();
            // Set before the confirmation is shown, so the re-verification command reports it
            // cannot run while the user decides.
            this.isDone = true;
            this.EnableAllButtonToFalse();
            this.standardVFSequence = new StandardVFSequence(); 
            this.standardVFSequence.VerificationMode = (int)VerificationModeType.Normal;
            // The confirmation and the start of the no-flow sequence run on a thread-pool thread
            // through BeginInvoke, so this method returns at once while the page stays busy.
            Action action = () =>
                {
                    if (this.FunctionContext.UIFrame.ShowMessageBox(Resources.Label_ContinueVerificationNoFlow, Resources.Label_Start_VF, MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                    {
                        this.ProcessBeforeBuiltinVF(this.standardVFSequence, false);
                    }
                    else
                    {
                        // On No the busy state ends, the buttons are enabled again and isDone
                        // is cleared, so re-verification is available again.
                        this.isDone = false;
                        this.FunctionContext.EndBusy();
                        this.EnableAllButtonToTrue();
                    }
                };
            action.BeginInvoke(null, null);
        }
        #endregion
    }
}
