/*
 * Question page of the take reference: sets its own Yes and No actions and turns each into a
 * wizard jump when the user picks it, while any other action id keeps the base page's handling.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Properties = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.TakeReference
{
    /// <summary>
    /// Question page asking whether to take the reference.
    /// </summary>
    public class TakeReferenceStartViewModel : BaseMessagePage
    {
        public TakeReferenceStartViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // The action ids are WizardActionId values cast to int, so InvokeWizardAction can cast
            // them back and match them to Yes or No.
            this.wizardActions = new List<WizardActionItem>()
            {
                new WizardActionItem((int)WizardActionId.Yes, Properties.Resources.Label_Yes, Properties.Resources.Label_Yes, true, true, ActionItemPostion.Right),
                new WizardActionItem((int)WizardActionId.No, Properties.Resources.Label_No, Properties.Resources.Label_No, true, true, ActionItemPostion.Right),
            };
        }

        public override void InvokeWizardAction(int actionId)
        {
            switch ((WizardActionId)actionId)
            {
                // Yes moves to the executing step; No skips the three take-reference pages, as the
                // page order of TakeReferenceSteps gives.
                case WizardActionId.Yes:
                    this.GoNext();
                    break;
                case WizardActionId.No:
                    this.GoNext(3);
                    break;
                default:
                    // Ids other than Yes and No fall through to the base page, so its behaviour
                    // for those ids is unchanged.
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }
    }
}
