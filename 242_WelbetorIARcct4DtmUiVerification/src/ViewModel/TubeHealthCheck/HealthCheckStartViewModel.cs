/*
 * Wizard page that asks a yes/no question before the health check. Yes moves to the next page. No
 * calls GoNext with 3 instead. Any other action is handled by the base page.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.TubeHealthCheck
{

    /// <summary>
    ///
    /// </summary>
    public class HealthCheckStartViewModel : BaseMessagePage
    {
        /// <summary>
        /// HealthCheckStartViewModel
        /// </summary>
        /// <param name="wizard"></param>
        /// <param name="id"></param>
        public HealthCheckStartViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Both Yes and No are placed on the right. Their ids come from WizardActionId, and
            // InvokeWizardAction switches on those ids.
            this.wizardActions = new List<WizardActionItem>()
                             {
							   new WizardActionItem((int)WizardActionId.Yes, Rcct4.Dtm.Ui.Verification3.Properties.Resources.Label_Yes, Rcct4.Dtm.Ui.Verification3.Properties.Resources.Label_Yes, true, true, ActionItemPostion.Right),
                               new WizardActionItem((int)WizardActionId.No, Rcct4.Dtm.Ui.Verification3.Properties.Resources.Label_No, Rcct4.Dtm.Ui.Verification3.Properties.Resources.Label_No, true, true, ActionItemPostion.Right),
                             };
        }

        /// <summary>
        /// Invoke Wizard Action
        /// </summary>
        /// <param name="actionId"></param>
        public override void InvokeWizardAction(int actionId)
        {
            switch ((WizardActionId)actionId)
            {
                case WizardActionId.Yes:
                    this.GoNext();
                    break;
                case WizardActionId.No:
                    // No passes 3 to GoNext instead of moving to the following page.
                    this.GoNext(3);
                    break;
                default:
                    // Actions other than Yes and No keep the base page's behavior.
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// On Next
        /// </summary>
        /// <param name="from"></param>
        public override void OnNext(IWizardPage from)
        {
            // Only the base handling runs. This page has no entry work of its own.
            base.OnNext(from);
        }
    }
}
