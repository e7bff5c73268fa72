/*
 * Hooks an analog input wizard into a parent wizard by passing the parent wizard, the child's id
 * and a new AnalogInputWizard to ChildWizardViewModel.
 */
using System.Windows.Controls;
using System.Windows;

using Welbetor.IA.WPF.Toolkit.Navigation;

using Welbetor.IA.VerificationTool.UI.ViewModel.AnalogInput;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    public class AnalogInputWizardViewModel : ChildWizardViewModel
    {
        public AnalogInputWizardViewModel(Wizard wizard, int id)
            : base(wizard, id, new AnalogInputWizard())
        {
        }
    }
}
