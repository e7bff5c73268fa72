/*
 * Supplies the pages of the analog output verification wizard, with Connection as the first page
 * and Result after it. CreatePage turns a step number into its view model and hands it the
 * wizard's shared Context before returning it. PageNames gives the two localized step labels in
 * that same order.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.Model;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.AnalogOutput
{
    /// <summary>
    /// Wizard navigation class.
    /// </summary>
    public class AnalogOutputWizard : BaseVerificationWizard, IWizardPageProvider
    {
        List<string> pageNames;
        /// <summary>
        /// Ids that match neither step give null, and the Initialize call is skipped because a null
        /// reference fails the type test.
        /// </summary>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            var pageId = (AnalogOutputVerificationSteps)id;
            IWizardPage page = null;
            switch (pageId)
            {
                case AnalogOutputVerificationSteps.Connection:
                    page = new ConnectionViewModel(wizard, id);
                    break;
                case AnalogOutputVerificationSteps.Result:
                    page = new ResultViewModel(wizard, id);
                    break;
            }

            if (page is WizardPageBase)
            {
                (page as WizardPageBase).Initialize(this.Context);
            }

            return page;
        }

        public IList<string> PageNames
        {
            get
            {
                if (pageNames == null)
                {
                    pageNames = new List<string>();
                    pageNames.Add(Verification.Resources.Resources.Label_Page_Step_Connecting);
                    pageNames.Add(Verification.Resources.Resources.Label_Page_Step_Testing);                   
                }
                return pageNames;
            }
        }

        public int FirstPage
        {
            get { return (int)AnalogOutputVerificationSteps.Connection; }
        }
    }
}
