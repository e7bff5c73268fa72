/*
 * Base wizard page for message steps, with no wizard buttons and an empty Name and Header.
 */
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    public class BaseMessagePage : WizardPageBase
    {
        public BaseMessagePage(Wizard wizard, int id)
            : base(wizard, id)
        {
            // The list starts empty. Unless a subclass adds items, EnableDisableButton finds
            // nothing and only raises the change notification.
            wizardActions = new List<WizardActionItem>()
            {
            };
        }

        #region Common Name and Header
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

            RaiseFunctionChanged();
        }
    }
}
