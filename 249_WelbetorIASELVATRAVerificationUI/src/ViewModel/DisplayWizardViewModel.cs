/*
 * Wraps a new DisplayWizard as a child wizard page, passing the parent wizard and page id to
 * ChildWizardViewModel.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.ViewModel.Display;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class DisplayWizardViewModel : ChildWizardViewModel
    {
        public DisplayWizardViewModel(Wizard wizard, int id)
            : base(wizard, id, new DisplayWizard())
        { }
    }
}
