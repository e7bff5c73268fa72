/*
 * A wizard message page that offers two right-aligned actions, Yes and No, and routes the wizard
 * by the one chosen. The constructor replaces the inherited action list with these two items.
 * InvokeWizardAction sends Yes to the next page and No to GoNext called with 3, and any other
 * action id goes to the base page's handling.
 */
using System.Collections.Generic;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Standard
{
    public class StandardStartViewModel : BaseMessagePage
    {
        public StandardStartViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Each label resource is passed twice, as the two arguments after the action id, so
            // the button's two texts are the same.
            this.wizardActions = new List<WizardActionItem>()
                                 {
                                     new WizardActionItem((int)WizardActionId.Yes, 
                                     Resources.Label_Yes, 
                                     Resources.Label_Yes, 
                                     true, 
                                     true, 
                                     ActionItemPostion.Right),

                                     new WizardActionItem((int)WizardActionId.No, 
                                     Resources.Label_No, 
                                     Resources.Label_No, 
                                     true, 
                                     true, 
                                     ActionItemPostion.Right)
                                 };
        }

        public override void InvokeWizardAction(int actionId)
        {
            switch ((WizardActionId)actionId)
            {
                case WizardActionId.Yes:
                    GoNext();
                    break;

                case WizardActionId.No:
                    // Unlike Yes, this passes an explicit argument to GoNext, so the two answers
                    // take the wizard to different places.
                    GoNext(3);
                    break;
                default:
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Only forwards to the base page; this override adds no behaviour of its own.
        /// </summary>
        public override void OnNext(Welbetor.IA.WPF.Toolkit.Navigation.IWizardPage from)
        {
            base.OnNext(from);
        }
    }
}
