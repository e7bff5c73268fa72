using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.VerificationTool.UI.Model;
using System;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    /// <summary>
    /// Enhanced wizard page
    /// </summary>
    public class EnhancedWizardPage : WizardPageBase
    {
        private VerificationResultsAccess resultAccess;

        /// <summary>
        /// Custom page id 
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            /// <summary>
            /// No button clicked
            /// </summary>
            None = 0,
            /// <summary>
            /// Back button id
            /// </summary>
            Back = 1,
        }

        /// <summary>
        /// View title
        /// </summary>
        public override string Name
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="wizard"></param>
        /// <param name="id"></param>
        public EnhancedWizardPage(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        /// <summary>
        /// Data saving callback
        /// </summary>
        /// <param name="result"> Operation result</param>
        /// <param name="error"> Error message</param>
        protected void OnDataSaveAction(bool result, string error)
        {
            // Busy ends whether or not the save succeeded.
            this.FunctionContext.EndBusy();

            if (!result)
            {
                // A failed save goes through the connection error check, which may close the tool.
                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
            }

            this.EnableDisableButton(CustomActionIds.Back, true);
            this.RaiseFunctionChanged();

            // After saving, the wizard always returns to the initialization page.
            this.Wizard.GoBackTo((int)VerificationSteps.Initialization);
        }

        /// <summary>
        /// Finish button call rollback, save, all operation
        /// </summary>
        protected void DoneFinish()
        {
            // Busy stays on through rollback and save; each branch of the callback ends it, and on
            // success OnDataSaveAction ends it.
            this.FunctionContext.StartBusy();
            // The callback is assigned before the rollback starts so that a completion raised
            // during the start is not missed. Assigning it replaces any earlier handler.
            this.RollBackManager.RollbackCompleted = (s, e) =>
            {
                // Back stays disabled from the end of the rollback until the save callback, or a
                // cancelled or failed rollback, enables it again.
                this.EnableDisableButton(CustomActionIds.Back, false);
                this.RaiseFunctionChanged();

                // The results are saved only after the device parameters have been restored.
                if (e.Result == SequenceResultType.Success)
                {
                    resultAccess = new VerificationResultsAccess();
                    resultAccess.SaveToDataset(this.OnDataSaveAction);
                }
                else if (e.Result == SequenceResultType.UserCancelling)
                {
                    this.FunctionContext.EndBusy();
                    this.EnableDisableButton(CustomActionIds.Back, true);
                    this.RaiseFunctionChanged();
                }
                else
                {
                    this.FunctionContext.EndBusy();
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                    this.EnableDisableButton(CustomActionIds.Back, true);
                    this.RaiseFunctionChanged();
                }
            };

            this.RollBackManager.StartRollBackParameter();
        }

        /// <summary>
        /// Enable/Disable button
        /// </summary>
        /// <param name="actionId"></param>
        /// <param name="enabled"></param>
        protected void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            // Null when the page did not register an action with this id; the call then does
            // nothing.
            YApplicationSpecificActionItemCustom item = this.specificActions.Find(p => p.ID == (int)actionId);

            if (item != null)
            {
                item.Enabled = enabled;
            }
        }

        /// <summary>
        /// Invoke custom page action
        /// </summary>
        /// <param name="actionId">pre-defined action id</param>
        public override void InvokeCustomAction(int actionId)
        {
            // The value is cast without checking; ids other than Back go to the base class.
            CustomActionIds id = (CustomActionIds)actionId;

            switch (id)
            {
                // The page's Back action runs the whole finish sequence: rollback, then save.
                case CustomActionIds.Back:
                    this.DoneFinish();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }
    }
}
