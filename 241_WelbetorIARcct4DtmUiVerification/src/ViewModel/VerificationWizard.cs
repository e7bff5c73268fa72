/*
 * A page factory for the verification wizard. CreatePage turns a page id into a VerificationSteps
 * value, builds the matching view model and initializes it with the wizard's Context. FirstPage
 * gives id 1 as the starting page.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    /// <summary>
    /// VerificationWizard
    /// </summary>
    class VerificationWizard : BaseVerificationWizard,IWizardPageProvider
    {
        /// <summary>
        /// Because of the new modifier, a call made through a BaseVerificationWizard reference runs
        /// the base class's version. A call through this class or through IWizardPageProvider runs
        /// this one.
        /// </summary>
        public new IWizardPage CreatePage(int id, Wizard wizard)
        {
            // The id is cast with no range check. Simulator, or any id that matches no case,
            // leaves page null, and the method returns null.
            VerificationSteps step = (VerificationSteps)id;
            IWizardPage page = null;
            switch (step)
            {
                case VerificationSteps.Simulator:
                    page = null;
                    break;
                case VerificationSteps.StartView:
                    page = new VerificationStartViewModel(wizard, id);
                    break;
                case VerificationSteps.SelectedDataLoadOption:
                    page = new DataLoadOptionViewModel(wizard, id);
                    break;
                case VerificationSteps.Initialization:
                    page = new InitializationViewModel(wizard, id);
                    break;
                case VerificationSteps.Standard:
                    page = new StandardWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.TubeHealthCheck:
                    page = new TubeHealthCheckWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.TakeReference:
                    page = new TakeReferenceWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.Trend:
                    page = new TrendWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.GeneralReport:
                    page = new VerificationReportViewModel(wizard, id);
                    break;
            }

            // Only WizardPageBase pages receive the shared Context, and the is test also skips a
            // null page.
            if (page is WizardPageBase)
            {
                (page as WizardPageBase).Initialize(Context);
            }
            return page;
        }

        public System.Collections.Generic.IList<string> PageNames
        {
            get { throw new System.NotImplementedException(); }
        }

        public int FirstPage
        {
            // Id 1 is the first page shown; which step that is depends on how VerificationSteps is
            // numbered.
            get { return 1; }
        }
    }
}
