/*
 * Child wizard view model that hands its base class the wizard, its id and a new
 * TakeReferenceWizard instance; it adds no behaviour of its own beyond ChildWizardViewModel.
 */
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.TakeReference;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    public class TakeReferenceWizardViewModel : ChildWizardViewModel
    {
        public TakeReferenceWizardViewModel(Wizard wizard, int id)
            : base(wizard, id, new TakeReferenceWizard())
        {
        }
    }
}
