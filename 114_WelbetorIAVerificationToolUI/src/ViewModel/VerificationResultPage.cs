using System;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    /// <summary>
    /// verification result page
    /// </summary>
    public class VerificationResultPage : WizardPageBase
    {
        /// <summary>
        /// Kept in a field so the save object outlives the asynchronous save callback.
        /// </summary>
        private VerificationResultsAccess resultAccess;

        public VerificationResultPage(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        /// <summary>
        /// Gets the name to display in the Step indicator UI.
        /// </summary>
        public override string Name
        {
            // An empty name shows no label for this page in the step indicator.
            get { return string.Empty; }
        }

        /// <summary>
        /// Data Save action
        /// </summary>
        /// <param name="result">result</param>
        /// <param name="error">error</param>
        private void OnDataSaveAction(bool result, string error)
        {
            // A failed save does not stop the flow: write protection is still restored below and
            // the wizard still finishes.
            if (!result)
            {
                //End busy state
                FunctionContext.Instance.EndBusy();
                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
            }
            //set write protect
            FunctionContext.WriteProtect.SetWriteProtect((p) =>
            {
                //End busy state
                FunctionContext.Instance.EndBusy();
                if (!p)
                {
                    // Even when setting write protection fails, the buttons are re-enabled and
                    // Finish() is called after the connection check.
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
                EnableDisableButton(CustomActionIds.Back, true);
                EnableDisableButton(CustomActionIds.Done, true);
                RaiseFunctionChanged();
                Finish();
            });
        }

        /// <summary>
        /// Finish wizard.
        /// </summary>
        public void DoFinish()
        {
            //Set busy state.
            FunctionContext.Instance.StartBusy();
            EnableDisableButton(CustomActionIds.Back, false);
            EnableDisableButton(CustomActionIds.Done, false);
            EnableDisableButton(CustomActionIds.Abort, false);
            RaiseFunctionChanged();

            //set the completion handler of RollBackManager
            RollBackManager.RollbackCompleted = (s, e) =>
            {
                if (e.Result == SequenceResultType.True)
                {
                    resultAccess = new VerificationResultsAccess();
                    // Results are saved only after the rollback reports True, so the dataset is
                    // written only once the changed parameters are restored.
                    resultAccess.SaveToDataset(this.OnDataSaveAction);
                }
                else if (e.Result == SequenceResultType.Cancel)
                {
                    // On cancel the page stays open: busy ends and Back and Done come back, but
                    // Abort stays disabled.
                    FunctionContext.Instance.EndBusy();
                    EnableDisableButton(CustomActionIds.Back, true);
                    EnableDisableButton(CustomActionIds.Done, true);
                    RaiseFunctionChanged();
                }
                else
                {
                    // On any other result the buttons stay disabled, leaving the connection check
                    // to decide whether the tool closes.
                    FunctionContext.Instance.EndBusy();
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
            };

            // The completion handler must be assigned before the rollback starts, so a rollback
            // that finishes at once still reaches it. Assigning it replaces any earlier handler.
            RollBackManager.StartRollBackParameter();
        }

        /// <summary>
        /// Enable disable button
        /// </summary>
        /// <param name="actionId">custom action id</param>
        /// <param name="enabled">enable</param>
        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            // Actions are matched by the integer value of the flag, e.g. Done matches ID 8. A
            // missing action is ignored.
            YApplicationSpecificActionItemCustom action = this.specificActions.Find(item => item.ID == (int)actionId);
            if (action != null)
                action.Enabled = enabled;
        }

        /// <summary>
        /// Action id
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            /// <summary>
            /// None.
            /// </summary>
            None = 0,
            /// <summary>
            /// Back action.
            /// </summary>
            Back = 1,
            /// <summary>
            /// Next action.
            /// </summary>
            Next = 2,
            /// <summary>
            /// Skip action.
            /// </summary>
            Skip = 4,
            /// <summary>
            /// Done action.
            /// </summary>
            Done = 8,
            /// <summary>
            /// Abort action.
            /// </summary>
            Abort = 16
        }
    }
}
