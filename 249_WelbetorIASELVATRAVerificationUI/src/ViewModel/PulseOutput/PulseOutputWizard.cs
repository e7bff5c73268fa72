/*
 * Supplies the two pages of the pulse-output wizard, a connection page and a result page. Each is
 * built with the wizard and its id and then initialized with the wizard's context. The step-name
 * list holds the same two labels, in the same order, that those pages return as their names, and
 * the wizard starts on the connection step.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.PulseOutput
{
    /// <summary>
    /// Wizard PulseOutput
    /// </summary>
    public class PulseOutputWizard : BaseVerificationWizard, IWizardPageProvider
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
            // The int id is cast to the steps enum without a range check. An unknown value falls
            // to the default branch and yields null.
            PulseOutputVerificationSteps poPageId = (PulseOutputVerificationSteps)id;
            IWizardPage page = null;
            switch (poPageId)
            {
                case PulseOutputVerificationSteps.Connection:
                    page = new ConnectionViewModel(wizard, id);
                    break;
                case PulseOutputVerificationSteps.Result:
                    page = new ResultViewModel(wizard, id);
                    break;
                default:
                    break;
            }

            // Initialize gives the page the wizard's context, which both pages use for the shared
            // VFResult and other Context calls.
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
                // The list is filled once, on first read. Later reads return that same list, so
                // any change a caller makes to it persists.
                if (this.pageNames == null)
                {
                    this.pageNames = new List<string>();
                    this.pageNames.Add(Resources.Resources.Label_Page_Step_Connecting);
                    // The order matches the pages: Connecting is the connection page's name and
                    // Testing is the result page's name.
                    this.pageNames.Add(Resources.Resources.Label_Page_Step_Testing);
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
                // The first step is the connection step.
                return (int)UI.ViewModel.PulseOutput.PulseOutputVerificationSteps.Connection;
            }
        }

        #endregion
    }
}
