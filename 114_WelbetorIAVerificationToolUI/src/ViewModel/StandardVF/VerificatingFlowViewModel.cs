using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    /// <summary>
    /// VerificatingFlowViewModel
    /// </summary>
    public class VerificatingFlowViewModel : VerificatingViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VerificatingFlowViewModel"/> class.
        /// </summary>
        /// <param name="wizard">The wizard.</param>
        /// <param name="id">The id.</param>
        public VerificatingFlowViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        /// <summary>
        /// Creates the standard verification sequence.
        /// </summary>
        /// <returns>The standard verification sequence.</returns>
        public override StandardVFSequence CreateStandardVFSequence()
        {
            // Mode 1 selects the flow variant of the built-in verification; all other behaviour
            // comes from the base page.
            return new StandardVFSequence
            {
                VerificationMode = 1//FV
            };
        }
    }
}
