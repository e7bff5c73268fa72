/*
 * Wraps a PulseOutputWizard, built for the chosen pulse output type, as a child wizard page under
 * the given wizard and id.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.ViewModel.PulseOutput;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    public class PulseOutputWizardViewModel : ChildWizardViewModel
    {
        public PulseOutputWizardViewModel(Wizard wizard, int id, AOTypes slectedPOType)
            : base(wizard, id, new PulseOutputWizard(slectedPOType))
        {
        }
     }
}
