/*
 * Hosts an analog output wizard, built for the chosen output type, as a child view model of a
 * parent wizard.
 */
using System.Windows.Threading;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.UI.ViewModel.AnalogOutput;
using Welbetor.IA.VerificationTool.Datatypes;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    public class AnalogOutputWizardViewModel : ChildWizardViewModel
    {
        /// <summary>
        /// Each instance creates its own AnalogOutputWizard and hands it to the base constructor
        /// with the parent wizard and id.
        /// </summary>
        public AnalogOutputWizardViewModel(Wizard wizard, int id, AOTypes slectedAOType) :
            base(wizard, id, new AnalogOutputWizard(slectedAOType))
        {
        }
    }
}
