using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.TakeReference
{
    /// <summary>
    /// This class is used as <see cref="IWizardPageProvider"/>
    /// to create the pages for Verification Take Reference wizard.
    /// </summary>
    public class TakeReferenceWizard : BaseVerificationWizard, IWizardPageProvider
    {
        private List<string> pageNames;

        /// <summary>
        /// Creates the <see cref="IWizardPage"/> type of page based on the specified page
        /// identifier.
        /// </summary>
        /// <param name="id">The page id.</param>
        /// <param name="wizard">The Wizard object.</param>
        /// <returns>The created <see cref="IWizardPage"/> object, or <c>Null</c> if
        /// there is no page exists.</returns>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            // Any int is cast without checking; an unknown step falls to the default case and
            // returns null.
            TakeReferenceSteps step = (TakeReferenceSteps)id;
            IWizardPage page = null;
            switch (step)
            {
                case TakeReferenceSteps.Start:
                    page = new TakeReferenceStartViewModel(wizard, id);
                    break;
                case TakeReferenceSteps.Executing:
                    page = new TakeReferenceExecutingViewModel(wizard, id);
                    break;
                case TakeReferenceSteps.Finished:
                    page = new TakeReferenceFinishedViewModel(wizard, id);
                    break;
                case TakeReferenceSteps.Canceled:
                    page = new TakeReferenceCanceledViewModel(wizard, id);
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
                // The list is created on first read and starts empty; nothing here fills it.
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
            get
            {
                // The wizard always starts at the Start step.
                return (int)TakeReferenceSteps.Start;
            }
        }
    }
}
