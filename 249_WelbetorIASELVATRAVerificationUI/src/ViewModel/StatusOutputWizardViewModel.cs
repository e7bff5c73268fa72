/*
 * Wraps a new StatusOutputWizard as a child wizard page, passing the parent wizard and page id to
 * ChildWizardViewModel.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.ViewModel.StatusOutput;


namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class StatusOutputWizardViewModel : ChildWizardViewModel
    {
        public StatusOutputWizardViewModel(Wizard wizard, int id)
            : base(wizard, id, new StatusOutputWizard())
        { }
    }
}
