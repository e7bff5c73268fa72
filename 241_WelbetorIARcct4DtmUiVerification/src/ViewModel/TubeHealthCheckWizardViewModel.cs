/*
 * Wizard page view model that registers with the given wizard and id, passing a new
 * TubeHealthCheckWizard to the ChildWizardViewModel base, and adds no behavior of its own.
 */
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.TubeHealthCheck;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.TubeHealthCheck;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    public class TubeHealthCheckWizardViewModel : ChildWizardViewModel
    {
        public TubeHealthCheckWizardViewModel(Wizard wizard, int id) : base(wizard, id, new TubeHealthCheckWizard()) { }
    }
}
