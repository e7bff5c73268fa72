/*
 * Replaces the inherited action list with a single OK action and handles that id itself, leaving
 * every other action id to the base message page.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Properties = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Standard
{
    /// <summary>
    /// Message page shown when the standard verification was aborted; OK ends the wizard.
    /// </summary>
    public class StandardCanceledViewModel : BaseMessagePage
    {
        public StandardCanceledViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Set in the constructor, so the page lists OK, placed on the right, from the moment
            // it is created; the same resource text fills both label arguments.
            wizardActions = new List<WizardActionItem>() { new WizardActionItem((int)WizardActionId.Ok, Properties.Resources.Label_OK, Properties.Resources.Label_OK, true, true, ActionItemPostion.Right) };
        }

        public override void InvokeWizardAction(int actionId)
        {
            switch ((WizardActionId)actionId)
            {
                case WizardActionId.Ok:
                    Finish();
                    break;
                default:
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }
    }
}
