/*
 * Wraps a new PhysicalAppearanceWizard as a child wizard page, passing the parent wizard and page
 * id to ChildWizardViewModel.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.ViewModel.PhysicalAppearance;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class PhysicalAppearanceWizardViewModel : ChildWizardViewModel
    {
        public PhysicalAppearanceWizardViewModel(Wizard wizard, int id)
            : base(wizard, id, new PhysicalAppearanceWizard())
        { }
    }
}
