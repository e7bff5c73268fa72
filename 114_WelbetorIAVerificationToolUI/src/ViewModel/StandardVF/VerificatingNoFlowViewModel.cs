using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    /// <summary>
    /// Standard Verfication view with No Flow model.
    /// </summary>
    public class VerificatingNoFlowViewModel : VerificatingViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VerificatingNoFlowViewModel" /> class.
        /// </summary>
        /// <param name="wizard">The wizard.</param>
        /// <param name="id">The id.</param>
        public VerificatingNoFlowViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        /// <summary>
        /// Creates the standard VF sequence.
        /// </summary>
        /// <returns>The sequence.</returns>
        public override StandardVFSequence CreateStandardVFSequence()
        {
            // create sequence.
            return new StandardVFSequence() { VerificationMode = StandardVFVerificationMode.NoFlow };
        }        
    }
}
