/*
 * Supplies the one-page display verification wizard: CreatePage builds the Display page and
 * initializes it with the wizard's Context, and FirstPage points at it.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.Model;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.Display
{
    public class DisplayWizard : BaseVerificationWizard, IWizardPageProvider
    {
        List<string> pageNames;
        /// <summary>
        /// Any id other than Display yields null.
        /// </summary>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            var pageId = (DisplayVerificationSteps)id;
            IWizardPage page = null;
            switch (pageId)
            {
                case DisplayVerificationSteps.Display:
                    page = new DisplayViewModel(wizard, id);
                    break;
            }

            if (page is WizardPageBase)
            {
                (page as WizardPageBase).Initialize(this.Context);
            }

            return page;
        }

        /// <summary>
        /// Returns an empty list, created once, so this wizard supplies no step labels.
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

        public int FirstPage
        {
            get { return (int)DisplayVerificationSteps.Display; }
        }
    }
}
