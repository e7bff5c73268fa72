/*
 * A wizard page with an empty name and header that keeps its own action list, empty at first,
 * whose entries can be switched on or off by id.
 */
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Collections.Generic;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    public class BaseMessagePage : WizardPageBase  
    {
        public BaseMessagePage(Wizard wizard, int id)
            : base(wizard, id)
        {
            wizardActions = new List<WizardActionItem>();
        }

        public override string Name
        {
           get { return string.Empty; }
        }

        public override string Header
        {
            get { return string.Empty; }
        }

        public void EnableDisableButton(WizardActionId actionId, bool enabled)
        {
            // An id with no matching item changes nothing, but RaiseFunctionChanged below still
            // runs.
            WizardActionItem action = wizardActions.Find(item => item.ID == (int)actionId);
            if(action != null)
            {
                action.Enabled = enabled;
            }

            RaiseFunctionChanged();
        }
    }
}
