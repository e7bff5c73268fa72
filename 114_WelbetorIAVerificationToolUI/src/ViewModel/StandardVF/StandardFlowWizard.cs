/*
 * Supplies the pages of the standard flow verification wizard. CreatePage turns a numeric id into
 * a FlowVerificationSteps value and builds the matching view model, handing the same Options
 * object to every page except the total-result page. Page names are built once for display.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Collections.Generic;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    /// <summary>
    /// One instance is shared by reference across the wizard's pages, so a value set by one page is
    /// the value the others read.
    /// </summary>
    public class VerificatingOptions
    {
        private int nextPage = -1;

        public int NextPage
        {
            get { return nextPage; }
            set { nextPage = value; }
        }
    }

    public class StandardFlowWizard : IWizardPageProvider
    {
        private List<string> pageNames;
        public VerificatingOptions Options { get; set; }

        /// <summary>
        /// Ids with no matching step return null. The completed-step page is created with
        /// VerificationModel 0.
        /// </summary>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            FlowVerificationSteps step = (FlowVerificationSteps)id;
            IWizardPage page = null;
            switch (step)
            {
                case FlowVerificationSteps.RunningVerificationNoFlow:
                    page = new VerificatingNoFlowViewModel(wizard, id) { Options = this.Options };
                    break;
                case FlowVerificationSteps.ContinuingFlowNoFlow:
                    page = new ContinuingFlowNoFlowViewModel(wizard, id) { Options = this.Options };
                    break;
                case FlowVerificationSteps.RunningVerificationFlow:
                    page = new VerificatingFlowViewModel(wizard, id) { Options = this.Options };
                    break;
                case FlowVerificationSteps.VerificationCompleted:
                    page = new VerificationResultViewModel(wizard, id) { VerificationModel = 0, Options = this.Options };
                    break;
                case FlowVerificationSteps.LCDTest:
                    page = new LCDTestViewModel(wizard, id) { Options = this.Options };
                    break;
                case FlowVerificationSteps.PhysicalAppearance:
                    page = new PhysicalAppearanceViewModel(wizard, id) { Options = this.Options };
                    break;
                case FlowVerificationSteps.TotalResult:
                    page = new VerificationTotalResultViewModel(wizard, id);
                    break;
            }
            return page;
        }

        /// <summary>
        /// The wizard starts at id 0, which is whichever FlowVerificationSteps member has the value
        /// 0.
        /// </summary>
        public int FirstPage
        {
            get { return 0; }
        }

        /// <summary>
        /// Built on the first read and then cached, so IsDisplayIntalled is checked only once.
        /// Without a display there are four names; with one there are five, the LCD test inserted
        /// third.
        /// </summary>
        public IList<string> PageNames
        {
            get
            {
                if (pageNames == null)
                {
                    pageNames = new List<string>();
                    pageNames.Add(Resources.Resources.Standard_Step_RunningVerification);
                    pageNames.Add(Resources.Resources.Standard_Step_VerificationCompleted);
                    if (VerificationToolResult.Instance.IsDisplayIntalled)
                        pageNames.Add(Resources.Resources.Standard_Step_LCDTest);
                    pageNames.Add(Resources.Resources.Standard_Step_PhysicalAppearance);
                    pageNames.Add(Resources.Resources.Step_Result);
                }
                return pageNames;
            }
        }
    }
}
