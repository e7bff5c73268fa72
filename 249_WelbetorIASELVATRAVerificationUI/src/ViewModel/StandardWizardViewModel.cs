/*
 * Wraps a new StandardWizard as a child wizard page, passing the parent wizard and page id to
 * ChildWizardViewModel.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.ViewModel.Standard;


namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class StandardWizardViewModel : ChildWizardViewModel
    {
        public StandardWizardViewModel(Wizard wizard, int id)
            : base(wizard, id, new StandardWizard())
        { }
    }
}
