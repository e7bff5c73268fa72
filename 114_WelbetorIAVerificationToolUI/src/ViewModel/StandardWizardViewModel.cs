using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    /// <summary>
    /// Provides common services and specified actions to the wizard of child DTM.
    /// </summary>
    public class StandardWizardViewModel : ChildWizardViewModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardWizardViewModel"/> class.
        /// </summary>
        /// <param name="wizard">The wizard object which holds the current view model as one of wizard model.</param>
        public StandardWizardViewModel(Wizard wizard, int id)
            : base(wizard, id, new StandardWizard())
        {
        }

        #endregion
    }
}
