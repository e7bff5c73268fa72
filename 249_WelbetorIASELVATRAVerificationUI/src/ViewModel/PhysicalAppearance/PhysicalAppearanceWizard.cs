/*
 * Supplies the physical-appearance wizard's only page. The page is created on request for its step
 * id and initialized with the wizard's context, and the same step is reported as the first page.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.PhysicalAppearance
{
    /// <summary>
    /// Physical Appearance Wizard
    /// </summary>
    public class PhysicalAppearanceWizard : BaseVerificationWizard, IWizardPageProvider
    {
        /// <summary>
        /// The page names
        /// </summary>
        private List<string> pageNames = null;

        #region IWizardPageProvider 

        /// <summary>
        /// Creates the page.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="wizard">The wizard.</param>
        /// <returns></returns>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            IWizardPage page = null;
            // Any other id leaves page null. Null fails the type check below, so null is returned
            // without an Initialize call.
            switch (id)
            {
                case (int)PhysicalAppearanceVerificationSteps.PhysicalAppearance:
                    page = new PhysicalAppearanceViewModel(wizard, id);
                    break;
                default:
                    break;
            }

            // Each page is initialized right after construction, so its Context-based members work
            // before it is returned.
            if (page is WizardPageBase)
            {
                (page as WizardPageBase).Initialize(this.Context);
            }
            return page;
        }

        /// <summary>
        /// Gets the page names.
        /// </summary>
        public IList<string> PageNames
        {
            get
            {
                // The list is created once and kept. It stays empty because no step names are
                // added.
                if (this.pageNames == null)
                {
                    this.pageNames = new List<string>();
                }
                return this.pageNames;
            }
        }

        /// <summary>
        /// Gets the first page.
        /// </summary>
        public int FirstPage
        {
            get
            {
                return (int)PhysicalAppearanceVerificationSteps.PhysicalAppearance;
            }
        }

        #endregion
    }
}
