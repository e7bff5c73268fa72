/*
 * Maps each standard verification step ID to a new page view model for the wizard, names
 * StartVerification as the first page, and builds the list of step names once.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    using System.Collections.Generic;
    using Welbetor.IA.WPF.Toolkit.Navigation;

    public class StandardWizard : IWizardPageProvider
    {
        private List<string> pageNames;

        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            // An ID with no case below leaves page null, and null is returned as is.
            StandardFlowVerificationSteps currentTargetStep = (StandardFlowVerificationSteps)id;
            IWizardPage page = null;

            switch (currentTargetStep)
            {
                case StandardFlowVerificationSteps.StartVerification:
                    page = new SlectedVerificationOrderViewModel(wizard, id);
                    break;
                case StandardFlowVerificationSteps.RunningVerification_Flow:
                    {
                        // Both running steps give the page and its nested wizard one shared
                        // VerificatingOptions instance, so both see the same options object; the
                        // two steps differ only in whether the flow or the no-flow wizard is
                        // passed in.
                        var options = new VerificatingOptions();
                        page = new StandardVerificatingViewModel(wizard, id, new StandardFlowWizard() { Options = options }) { Options = options };
                    }

                    break;
                case StandardFlowVerificationSteps.RunningVerification_NoFlow:
                    {
                        var options = new VerificatingOptions();
                        page = new StandardVerificatingViewModel(wizard, id, new StandardNoFlowWizard() { Options = options }) { Options = options };
                    }

                    break;
                case StandardFlowVerificationSteps.LCDTest:
                    page = new LCDTestViewModel(wizard, id);
                    break;
                case StandardFlowVerificationSteps.PhysicalAppearance:
                    page = new PhysicalAppearanceViewModel(wizard, id);
                    break;
                case StandardFlowVerificationSteps.TotalResult:
                    page = new VerificationTotalResultViewModel(wizard, id);
                    break;
            }

            return page;
        }

        public int FirstPage
        {
            get { return (int)StandardFlowVerificationSteps.StartVerification; }
        }

        public IList<string> PageNames
        {
            get
            {
                // Built on first read and cached, so whether the LCD test name is included depends
                // on the display check at that moment and is not re-evaluated later.
                if (this.pageNames == null)
                {
                    this.pageNames = new List<string>();
                    this.pageNames.Add(Resources.Resources.Standard_Step_SelectVerificationOrder);
                    this.pageNames.Add(Resources.Resources.Standard_Step_RunningVerification);
                    this.pageNames.Add(Resources.Resources.Standard_Step_VerificationCompleted);
                    // This gives five names without a display and six with one.
                    if (Model.VerificationToolResult.Instance.IsDisplayIntalled)
                    {
                        this.pageNames.Add(Resources.Resources.Standard_Step_LCDTest);
                    }

                    this.pageNames.Add(Resources.Resources.Standard_Step_PhysicalAppearance);
                    this.pageNames.Add(Resources.Resources.Step_Result);
                }

                return this.pageNames;
            }
        }
    }
}
