/*
 * Wizard page that hosts the analog input steps as a nested wizard, giving ChildWizardViewModel a
 * new AnalogInputWizard as its page provider.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.ViewModel.AnalogInput;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class AnalogInputWizardViewModel : ChildWizardViewModel
    {
        public AnalogInputWizardViewModel(Wizard wizard, int id)
            : base(wizard, id,
                  new AnalogInputWizard())
        {
            
        }

    }
}
