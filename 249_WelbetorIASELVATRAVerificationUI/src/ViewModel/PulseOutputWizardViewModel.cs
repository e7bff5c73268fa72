/*
 * Wraps a new PulseOutputWizard as a child wizard page, passing the parent wizard and page id to
 * ChildWizardViewModel.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.ViewModel.PulseOutput;


namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class PulseOutputWizardViewModel : ChildWizardViewModel
    {
        public PulseOutputWizardViewModel(Wizard wizard, int id)
            : base(wizard, id, new PulseOutputWizard())
        { }
    }
}
