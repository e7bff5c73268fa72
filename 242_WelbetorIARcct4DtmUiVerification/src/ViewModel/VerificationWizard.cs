/*
 * Page factory for the verification wizard: it turns each step id into a new page view model,
 * hands that page the shared context, and names the start page as the first page. Each
 * WizardPageBase page gets Initialize(Context) right after it is built, so its FunctionContext and
 * invoke id are set before the wizard calls it.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    class VerificationWizard : BaseVerificationWizard, IWizardPageProvider
    {
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            // The cast does not check the id; an id that matches none of the cases leaves the page
            // null.
            VerificationSteps step = (VerificationSteps)id;

            IWizardPage wizardPageBase = null;
            switch (step)
            {
                // Simulator has no page, so the wizard gets null for this step.
                case VerificationSteps.Simulator: wizardPageBase = null; break;
                case VerificationSteps.StartView:
                    // Start
                    wizardPageBase = new VerificationStartViewModel(wizard, id);
                    break;
                case VerificationSteps.SelectedDataLoadOption:
                    // Select Dataset or Initialization
                    wizardPageBase = new DataLoadOptionViewModel(wizard, id);
                    break;
                case VerificationSteps.Initialization:
                    // Display Data/Clear Dataset
                    wizardPageBase = new InitializationViewModel(wizard, id);
                    break;
                case VerificationSteps.Standard:
                    // Standard Vierification
                    wizardPageBase = new StandardWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.TubeHealthCheck:
                    // Tube Heath Check
                    wizardPageBase = new TubeHealthCheckWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.TakeReference:
                    // Take Reference
                    wizardPageBase = new TakeReferenceWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.Trend:
                    // Trend Check
                    wizardPageBase = new TrendWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.GeneralReport:
                    wizardPageBase = new VerificationReportViewModel(wizard, id);
                    break;
            }

            // A null result fails this type test and is returned as is. Pages need this call
            // before any navigation callback, because their request helpers read FunctionContext
            // and invokeId.
            if (wizardPageBase is WizardPageBase)
            {
                (wizardPageBase as WizardPageBase).Initialize(Context);
            }

            return wizardPageBase;
        }

        public System.Collections.Generic.IList<string> PageNames
        {
            // No list of page names is given; callers receive null.
            get { return null; }
        }

        public int FirstPage
        {
            get
            {
                // The wizard opens on StartView, and that page moves itself on to id StartView + 1
                // once its requests finish.
                return (int)VerificationSteps.StartView;
            }
        }
    }
}
