/*
 * Child wizard page that hosts a TransmitterWizard built for the chosen analog output type and
 * passes the wizard and page id on to ChildWizardViewModel.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.ViewModel.Transmitter;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    public class TransmitterWizardViewModel : ChildWizardViewModel
    {
        /// <summary>
        /// The selected output type goes only to the inner TransmitterWizard; this class keeps no
        /// copy of it.
        /// </summary>
        public TransmitterWizardViewModel(Wizard wizard, int id, AOTypes slectedAOType)
            : base(wizard, id, new TransmitterWizard(slectedAOType))
        {
        }
    }
}
