using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.ViewModel.InsResistance;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    /// <summary>
    /// Represents the view model which is adapted to InsResistance.
    /// </summary>
    public class InsResistanceWizardViewModel : ChildWizardViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InsResistanceWizardViewModel"/> class.
        /// </summary>
        /// <param name="wizard">The wizard.</param>
        /// <param name="id">The id.</param>
        public InsResistanceWizardViewModel(Wizard wizard, int id, ResistanceTypes slectedType)
            : base(wizard, id, new InsResistanceWizard(slectedType))
        {
        }
    }
}
