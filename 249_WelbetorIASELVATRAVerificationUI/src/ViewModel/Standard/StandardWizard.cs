/*
 * Supplies the standard wizard, whose only page is the circuit-device-status view model. That page
 * is created for its step id, initialized with the wizard's context, and reported as the first
 * page.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.Standard
{
    /// <summary>
    /// Wizard Standard
    /// </summary>
    public class StandardWizard : BaseVerificationWizard, IWizardPageProvider
    {
        /// <summary>
        /// The page names
        /// </summary>
        private List<string> pageNames = null;

        #region IWizardPageProvider メンバ

        /// <summary>
        /// Creates the page.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="wizard">The wizard.</param>
        /// <returns></returns>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            IWizardPage page = null;
            // Any other id returns null. Null fails the type check below, so no initialization is
            // attempted.
            switch (id)
            {
                case (int)StandardVerificationSteps.CircuitDeviceStatus:
                    page = new CircuitDeviceStatusViewModel(wizard, id);
                    break;
                default:
                    break;
            }

            // The page is initialized with the wizard's context before it is handed back.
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
                if (this.pageNames == null)
                {
                    // The list is created on first read and kept. No names are added, so it is
                    // always empty.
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
                // This is the same step id that CreatePage accepts.
                return (int)UI.ViewModel.Standard.StandardVerificationSteps.CircuitDeviceStatus;
            }
        }

        #endregion

    }
}
