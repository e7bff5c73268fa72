/*
 * Base wizard page for a finished step. It offers Back on the left and an OK button on the right.
 * Pressing OK, which carries the Done id, calls OnDataSaveAction in place of the base wizard
 * handling, and every other action goes to the base class.
 */
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    public class BaseFinishedPage : WizardPageBase
    {
        public BaseFinishedPage(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Back starts with both flags false and OK with both flags true. OK is labelled
            // Label_OK but uses the Done id, which InvokeWizardAction intercepts.
            wizardActions = new List<WizardActionItem>()
            {
                new WizardActionItem((int)WizardActionId.Back, Resources.Label_Back, Resources.Label_Back, false, false, ActionItemPostion.Left),
                new WizardActionItem((int)WizardActionId.Done, Resources.Label_OK, Resources.Label_OK, true, true, ActionItemPostion.Right)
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

            // The notification is raised whether or not the id matched, so the host reads the
            // actions again after every call.
            RaiseFunctionChanged();
        }

        public override void InvokeWizardAction(int actionId)
        {
            switch (actionId)
            {
                case (int)WizardActionId.Done:
                    OnDataSaveAction();
                    break;
                default:
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }
    }
}
