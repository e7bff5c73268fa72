/*
 * A message page with a single Ok action; pressing Ok finishes the wizard and does not move to
 * another page.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.TubeHealthCheck
{
    public class HealthCheckCanceledViewModel : BaseMessagePage
    {
        public HealthCheckCanceledViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // The list holds only Ok, which is shown, enabled and placed on the right, and whose
            // label text is also its descriptor.
            wizardActions = new List<WizardActionItem>()
                {
                    new WizardActionItem((int) WizardActionId.Ok, 
                                         Resources.Label_OK, 
                                         Resources.Label_OK,
                                         isEnabled:true,
                                         isVisible:true, 
                                         pos:ActionItemPostion.Right)
                };
        }

        public override void InvokeWizardAction(Int32 actionId)
        {
            // Ok returns early, so the base handler never sees it; any other id is passed on to
            // the base class.
            switch ((WizardActionId)actionId)
            {
                case WizardActionId.Ok:
                    this.Finish();
                    return;
            }
            base.InvokeWizardAction(actionId);
        }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
        }
    }
}
