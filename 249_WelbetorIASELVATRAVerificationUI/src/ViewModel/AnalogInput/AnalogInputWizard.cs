/*
 * Supplies the two pages of the analog input verification wizard: a connection page and a result
 * page. CreatePage turns the numeric page id into an AnalogInputVerificationSteps value and builds
 * the matching view model. It then hands the wizard's Context to pages derived from
 * WizardPageBase.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.AnalogInput
{
    public class AnalogInputWizard : BaseVerificationWizard, IWizardPageProvider
    {
        #region IWizardPageProvider 成员

        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            AnalogInputVerificationSteps step = (AnalogInputVerificationSteps)id;
            // An id matching neither step leaves page null, so the is test fails and null is
            // returned.
            IWizardPage page = null;
            switch (step)
            {
                case AnalogInputVerificationSteps.Connection:
                    page = new ConnectionViewModel(wizard, id);
                    break;
                case AnalogInputVerificationSteps.Result:
                    page = new ResultViewModel(wizard, id);
                    break;
            }
            if (page is WizardPageBase)
            {
                (page as WizardPageBase).Initialize(this.Context);
            }

            return page;
        }

        List<string> pageNames;
        public IList<string> PageNames
        {
            get
            {
                // Built once on first read: the connecting label, then the testing label.
                if (pageNames == null)
                {
                    pageNames = new List<string>();
                    pageNames.Add(Resources.Resources.Label_Page_Step_Connecting);
                    pageNames.Add(Resources.Resources.Label_Page_Step_Testing);
                }
                return pageNames;
            }
        }

        public int FirstPage
        {
            get
            {
                return (int)AnalogInputVerificationSteps.Connection;
            }
        }
        #endregion

    }

}
