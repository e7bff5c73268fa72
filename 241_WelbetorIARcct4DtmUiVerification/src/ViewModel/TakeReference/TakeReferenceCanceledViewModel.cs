/*
 * Wizard message page shown after a reference-taking step is canceled. It offers one OK action, on
 * the right, which finishes the wizard. Action ids it does not handle go to BaseMessagePage.
 */
using System.Collections.Generic;
using System.Windows;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Properties = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.TakeReference
{
    /// <summary>
    /// TakeReferenceCanceledViewModel
    /// </summary>
    public class TakeReferenceCanceledViewModel : BaseMessagePage
    {
        /// <summary>
        /// Initialize Take Reference Canceled Page
        /// </summary>
        /// <param name="wizard"></param>
        /// <param name="id"></param>
        public TakeReferenceCanceledViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // The list holds one item: the OK id, the OK label given twice, two true flags and
            // right-hand placement.
            wizardActions = new List<WizardActionItem>() { new WizardActionItem((int)WizardActionId.Ok, Properties.Resources.Label_OK, Properties.Resources.Label_OK, true, true, ActionItemPostion.Right) };
        }

        /// <summary>
        /// Invoke action of wizard
        /// </summary>
        /// <param name="actionId"></param>
        public override void InvokeWizardAction(int actionId)
        {
            // The int is cast without a range check, so ids with no matching case reach the
            // default branch.
            WizardActionId id = (WizardActionId)actionId;

            switch (id)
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
