using System.Collections;
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.Resources;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.StatusOutput
{
    /// <summary>
    /// This class describes the logic of all pages in verification menu, and
    /// the sequence between pages.
    /// </summary>
    public class StatusOutputWizard : BaseVerificationWizard, IWizardPageProvider
    {
        private List<string> pageNames;

        #region IWizardPageProvider Members

        /// <summary>
        /// Create the page due to the id.
        /// </summary>
        /// <param name="id">identifier of the page. $ref{StatusOutputVerificationSteps}</param>
        /// <param name="wizard">the navigation.</param>
        /// <returns></returns>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            // The id is the numeric value of a StatusOutputVerificationSteps member; the order of
            // PageNames is expected to match these values.
            StatusOutputVerificationSteps step = (StatusOutputVerificationSteps)id;
            IWizardPage newPage = null;
            switch (step)
            {
                case StatusOutputVerificationSteps.Connection:
                    newPage = new ConnectionViewModel(wizard, id);

                    break;
                case StatusOutputVerificationSteps.Result:
                    newPage = new ResultViewModel(wizard, id);

                    break;
            }

            // An id with no matching step leaves newPage null, so nothing is initialized and null
            // is returned to the wizard.
            if (newPage is WizardPageBase)
            {
                (newPage as WizardPageBase).Initialize(this.Context);
            }

            return newPage;

        }

        /// <summary>
        /// Get all pages.
        /// </summary>
        public IList<string> PageNames
        {
            get
            {
                // The list is built once on first access and the same instance is returned
                // afterwards, so labels are read from resources only at that time.
                if (this.pageNames == null)
                {
                    this.pageNames = new List<string>();
                    this.pageNames.Add(Resources.Resources.Label_Page_Step_Connecting);
                    this.pageNames.Add(Resources.Resources.Label_Page_Step_Testing);
                }
                return this.pageNames;
            }
        }

        /// <summary>
        /// Get the first page.
        /// </summary>
        public int FirstPage
        {
            get
            {
                // Page 0 is cast back to the step with value 0, the first page to be created.
                return 0;
            }
        }

        #endregion
    }
}
