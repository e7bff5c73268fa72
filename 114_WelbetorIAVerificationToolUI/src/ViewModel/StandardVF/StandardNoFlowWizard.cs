/*
 * Page provider for the standard no-flow verification wizard. CreatePage turns a numeric step id
 * into the matching view model and gives most pages the same shared Options. PageNames builds the
 * step captions shown to the user. The captions are a separate list and do not line up one-to-one
 * with the step ids: it has four or five entries depending on whether a display is installed.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.UI.Views.StandardVF;
using System.Windows;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.ViewModel;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    public class StandardNoFlowWizard : IWizardPageProvider
    {
        List<string> pageNames;
        public VerificatingOptions Options { get; set; }     

        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            // The id is cast straight to the enum. Any id that matches no case reaches the default
            // branch and returns null.
            NoFlowVerificationSteps step = (NoFlowVerificationSteps)id;
            IWizardPage page = null;
            switch (step)
            {
                case NoFlowVerificationSteps.RunningVerificationNoFlow:
                    page = new VerificatingNoFlowViewModel(wizard, id) { Options = this.Options };
                    break;
                case NoFlowVerificationSteps.ContinuingFlowNoFlow:
                    page = new ContinuingNoFlowFlowViewModel(wizard, id) { Options = this.Options };
                    break;
                case NoFlowVerificationSteps.RunningVerificationFlow:
                    page = new VerificatingFlowViewModel(wizard, id) { Options = this.Options };
                    break;
                case NoFlowVerificationSteps.VerificationCompleted:
                    // Only the result page gets VerificationModel set, here to 1.
                    page = new VerificationResultViewModel(wizard, id) { VerificationModel = 1, Options = this.Options };
                    break;
                case NoFlowVerificationSteps.LCDTest:   
                    page = new LCDTestViewModel(wizard, id) { Options = this.Options };
                    break;
                case NoFlowVerificationSteps.PhysicalAppearance:
                    page = new PhysicalAppearanceViewModel(wizard, id) { Options = this.Options };
                    break;
                case NoFlowVerificationSteps.TotalResult:
                    // The total result page is the only one created without Options.
                    page = new VerificationTotalResultViewModel(wizard, id);
                    break;

                default:
                    break;
            }
            return page;
        }
        public int FirstPage { get { return 0; } }
        public IList<string> PageNames
        {
            get
            {
                // Built once and cached, so IsDisplayIntalled is read only on first access; later
                // changes to it do not alter the list.
                if (this.pageNames == null)
                {
                    pageNames = new List<string>();
                    pageNames.Add(Resources.Resources.Standard_Step_RunningVerification);
                    pageNames.Add(Resources.Resources.Standard_Step_VerificationCompleted);
                    // The LCD test caption is added only when a display is installed, so a device
                    // without one gets four captions instead of five.
                    if (VerificationToolResult.Instance.IsDisplayIntalled)
                    {
                        pageNames.Add(Resources.Resources.Standard_Step_LCDTest);
                    }
                    pageNames.Add(Resources.Resources.Standard_Step_PhysicalAppearance);
                    pageNames.Add(Resources.Resources.Step_Result);
                }
                return pageNames;
            }
        }
    }

    
}
