using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Standard
{
    /// <summary>
    /// This class is used as <see cref="IWizardPageProvider"/>
    /// to create the pages for the standard verification wizard.
    /// </summary>
    public class StandardWizard : BaseVerificationWizard, IWizardPageProvider
    {
        private List<string> pageNames;

        /// <summary>
        /// Creates the page of the given step (the id is a <see cref="StandardVerificationSteps"/>
        /// value); an unknown id gives <c>null</c>.
        /// </summary>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            StandardVerificationSteps step = (StandardVerificationSteps)id;
            IWizardPage page = null;
            switch (step)
            {
                case StandardVerificationSteps.Start:
                    page = new StandardStartViewModel(wizard, id);
                    break;
                case StandardVerificationSteps.Executing:
                    page = new StandardExecutingViewModel(wizard, id);
                    break;
                case StandardVerificationSteps.Finished:
                    page = new BaseFinishedPage(wizard, id);
                    break;
                case StandardVerificationSteps.Canceled:
                    page = new StandardCanceledViewModel(wizard, id);
                    break;
                default:
                    break;
            }
            // Pages get the wizard's context here, so Initialize must run on the wizard before
            // pages are created.
            if (page is WizardPageBase)
            {
                (page as WizardPageBase).Initialize(this.Context);
            }
            return page;
        }

        /// <summary>
        /// Gets the page name list.
        /// </summary>
        public IList<string> PageNames
        {
            get
            {
                if (pageNames == null)
                {
                    pageNames = new List<string>();
                }
                return pageNames;
            }
        }

        /// <summary>
        /// Gets the first page of the wizard.
        /// </summary>
        public int FirstPage
        {
            get { return (int)StandardVerificationSteps.Start; }
        }
    }
}
