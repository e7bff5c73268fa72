/*
 * Wraps a new AnalogOutputWizard as a child wizard page, passing the parent wizard and page id to
 * ChildWizardViewModel.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.ViewModel.AnalogOutput;


namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class AnalogOutputWizardViewModel : ChildWizardViewModel
    {
        public AnalogOutputWizardViewModel(Wizard wizard, int id)
            : base(wizard, id, new AnalogOutputWizard())
        { }
    }
}
