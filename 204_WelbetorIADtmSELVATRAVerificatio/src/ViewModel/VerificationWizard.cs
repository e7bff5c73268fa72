/*
 * Supplies the wizard's pages by turning each page id into a VerificationSteps value and building
 * the matching view model. Every page that derives from WizardPageBase is then given the wizard's
 * shared Context. Each page type is chosen only by its id, and FirstPage reports id 1 as the page
 * to start with.
 */
using Welbetor.IA.SELVATRA.Verification.UI.ViewModel;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.Activation;
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.ViewModel
{
    class VerificationWizard : BaseVerificationWizard, IWizardPageProvider
    {
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            // The cast succeeds for any int. An id with no matching case leaves viewModel null,
            // and that null is returned.
            var step = (VerificationSteps)id;
            IWizardPage viewModel = null;

            switch (step)
            {
                case VerificationSteps.Simulator:
                    viewModel = new VerificationParameterViewModel(wizard, id);
                    break;
                case VerificationSteps.StartView:
                    viewModel = new VerificationStartViewModel(wizard, id);
                    break;
                case VerificationSteps.ActiveCode:
                    viewModel = new ActivateViewModel(wizard, id);
                    break;
                case VerificationSteps.SelectedDataLoadOption:
                    viewModel = new DataLoadOptionViewModel(wizard, id);
                    break;
                case VerificationSteps.Initialization:
                    viewModel = new InitializationViewModel(wizard, id);
                    break;
                case VerificationSteps.Standard:
                    viewModel = new StandardWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.PhysicalAppearance:
                    viewModel = new PhysicalAppearanceWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.Display:
                    viewModel = new DisplayWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.AnalogOutput:
                    viewModel = new AnalogOutputWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.PulseOutput:
                    viewModel = new PulseOutputWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.StatusOutput:
                    viewModel = new StatusOutputWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.AnalogInput:
                    viewModel = new AnalogInputWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.GeneralReport:
                    viewModel = new VerificationReportViewModel(wizard, id);
                    break;
            }

            // Pages such as the parameter and start pages use Context in their logic, so
            // Initialize must run before the page is used. A null page fails the is test and is
            // skipped.
            if (viewModel is WizardPageBase)
            {
                (viewModel as WizardPageBase).Initialize(Context);
            }

            return viewModel;
        }

        public IList<string> PageNames
        {
            get
            {
                // No list of page names is supplied; callers receive null.
                return null;
            }
        }

        public int FirstPage
        {
            get
            {
                // Id 1 is the page the wizard starts on; which step that is depends on the value
                // of VerificationSteps for 1.
                return 1;
            }
        }
    }
}
