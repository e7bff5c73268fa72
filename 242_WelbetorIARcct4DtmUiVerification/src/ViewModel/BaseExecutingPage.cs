/*
 * Base wizard page for steps in progress. It offers Back on the left and Next, Skip, Done and
 * Abort on the right, each created with both flags false. Subclasses switch single buttons on or
 * off through EnableDisableButton, which raises the function-changed notification so the host
 * reads the actions again.
 */
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    public class BaseExecutingPage : WizardPageBase
    {
        public BaseExecutingPage(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Each item's ID is its WizardActionId cast to int, which is what EnableDisableButton
            // matches on. One label resource supplies both text arguments.
            wizardActions = new List<WizardActionItem>()
            {
                new WizardActionItem((int)WizardActionId.BACK, Resources.Label_Back, Resources.Label_Back, false, false, ActionItemPostion.Left),
                new WizardActionItem((int)WizardActionId.NEXT, Resources.Label_Next, Resources.Label_Next, false, false, ActionItemPostion.Right),
                new WizardActionItem((int)WizardActionId.SKIP, Resources.Label_Skip, Resources.Label_Skip, false, false, ActionItemPostion.Right),
                new WizardActionItem((int)WizardActionId.DONE, Resources.Label_Done, Resources.Label_Done, false, false, ActionItemPostion.Right),
                new WizardActionItem((int)WizardActionId.ABORT, Resources.Label_Abort, Resources.Label_Abort, false, false, ActionItemPostion.Right)
            };
        }

        #region Common Header and Name
        public override string Name
        {
            get { return string.Empty; }
        }

        public override string Header
        {
            get { return string.Empty; }
        }
        #endregion

        /// <summary>
        /// Enables the disable button.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        public void EnableDisableButton(WizardActionId actionId, bool enabled)
        {
            var wizardActionItem = wizardActions.Find(item => item.ID == (int)actionId);
            if (wizardActionItem != null)
            {
                wizardActionItem.Enabled = enabled;
            }

            // The notification is raised even when no item matched the id, so every call ends with
            // a refresh.
            RaiseFunctionChanged();
        }
    }
}
