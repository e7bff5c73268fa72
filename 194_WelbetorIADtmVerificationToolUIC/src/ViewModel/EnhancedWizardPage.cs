namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    using Welbetor.IA.WPF.Toolkit.Navigation;

    using Welbetor.IA.VerificationTool.Resources;

    using Welbetor.IA.VerificationTool.UI.Model;
    using Welbetor.IA.VerificationTool.UI.ViewModel;

    /// <summary>
    /// The page of enhanced CA.
    /// </summary>
    public class EnhancedWizardPage : WizardPageBase
    {
        /// <summary>
        /// Custom action ids.
        /// </summary>
        [System.Flags]
        public enum CustomActionIds
        {
            /// <summary>
            /// None.
            /// </summary>
            None = 0x0, 
            /// <summary>
            /// Back.
            /// </summary>
            Back = 0x1,
        }
        /// <summary>
        /// For save result.
        /// </summary>
        private VerificationResultsAccess resultAccess;

        /// <summary>
        /// An empty name is returned for every page of this kind.
        /// </summary>
        public override string Name { get { return string.Empty; } }
        /// <summary>
        /// Initializes a new instance of the <see cref="EnhancedWizardPage"/> class.
        /// </summary>
        public EnhancedWizardPage(
            Wizard wizard,
            int id)
            : base(wizard, id)
        {
            //Do nothing.
        }

        /// <summary>
        /// On save to dataset completed.
        /// </summary>
        /// <param name="result">True if success, otherwise false.</param>
        /// <param name="error">The error info.</param>
        protected void OnDataSaveAction(bool result, string error)
        {
            // Ends the busy state begun in DoneFinish; even after a failed save, Back is enabled
            // again and the wizard returns to the initialization page.
            this.VerificationContext.EndBusy();
            if (!result)
            {
                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool(this.VerificationContext);
            }

            EnableDisableButton(CustomActionIds.Back, true);
            this.RaiseFunctionChanged();
            this.Wizard.GoBackTo((int)VerificationSteps.Initialization);
        }

        /// <summary>
        /// On done finished.
        /// </summary>
        protected void DoneFinish()
        {
            // Parameters changed on the device are rolled back first, and results are saved only
            // once the rollback succeeds.
            this.VerificationContext.StartBusy();
            this.RollBackManager.RollbackCompleted = (s, e) =>
                {
                    // Back stays disabled while the save runs; OnDataSaveAction, or a cancelled or
                    // failed rollback, enables it again.
                    EnableDisableButton(CustomActionIds.Back, false);
                    this.RaiseFunctionChanged();
                    if (e.Result == Welbetor.IA.VerificationTool.UI.Model.SequenceResultType.Success)
                    {
                        this.resultAccess = new VerificationResultsAccess(this.VerificationContext);
                        this.resultAccess.SaveToDataset(this.OnDataSaveAction);
                    }
                    else if (e.Result == Welbetor.IA.VerificationTool.UI.Model.SequenceResultType.Cancel)
                    {
                        this.VerificationContext.EndBusy();
                        EnableDisableButton(CustomActionIds.Back, true);
                        this.RaiseFunctionChanged();
                    }
                    else
                    {
                        this.VerificationContext.EndBusy();
                        ConnectionErrorMessageUtility.CheckAndCloseVerificationTool(this.VerificationContext);
                        EnableDisableButton(CustomActionIds.Back, true);
                        this.RaiseFunctionChanged();
                    }
                };
            // The completion handler must be set before the rollback starts so that its result is
            // not missed.
            this.RollBackManager.StartRollBackParameter();
        }

        /// <summary>
        /// Enable or disable button by action ID.
        /// </summary>
        /// <param name="actionId">the action id.</param>
        /// <param name="enabled">True if enable, otherwise false.</param>
        protected void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            var action = this.specificActions.Find(item => item.ID == (int)actionId);

            if (action != null)
            {
                action.Enabled = enabled;
            }
        }
        /// <summary>
        /// Back means roll back and save; any other action id is passed to the base page.
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            if (actionId == (int)CustomActionIds.Back)
            {
                DoneFinish();
            }
            else
            {
                base.InvokeCustomAction(actionId);
            }
        }
    }
}
