/*
 * Page factory for the verification wizard that turns a numeric page id into the view model for
 * that step. The id is cast to VerificationSteps, and each known step gets a new page object built
 * with the same wizard and id. Device-specific pages from this assembly are mixed with shared
 * pages from the common view model namespace. Several shared page classes serve more than one step
 * and are told apart by a constructor argument such as AOTypes or ResistanceTypes.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.UI.ViewModel;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    class VerificationToolWizard : IWizardPageProvider
    {
        public IWizardPage CreatePage(int id, Welbetor.IA.WPF.Toolkit.Navigation.Wizard wizard)
        {
            IWizardPage page = null;
            // The cast accepts any int, so an id with no matching case falls through the switch
            // and CreatePage returns null.
            VerificationSteps step = (VerificationSteps)id;
            switch (step)
            {
                case VerificationSteps.Simulator:
				   // A new instance is made on every call; nothing is cached, so two calls with
				   // the same id give two separate pages.
				   page = new Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel.VerificationParameterViewModel(wizard, id);
				   break;
                // ActiveCode maps to the license activation page, which moves on by itself when
                // the activation check passes.
                case VerificationSteps.ActiveCode:
                   page = new Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Activation.ActivateViewModel(wizard, id);
                   break; 
                case VerificationSteps.SelectedDataLoadOption:
                   page = new Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel.SelectFlowSensorTypeViewModel(wizard, id);
                   break;

                case VerificationSteps.Initialization:
                   page = new Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel.InitializationViewModel(wizard, id);
                   break; 
                case VerificationSteps.Standard:  
                    page = new Welbetor.IA.VerificationTool.UI.ViewModel.StandardWizardViewModel(wizard, id);
                   break;
                case VerificationSteps.AnalogOutputInitialization:
                    page = new Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel.AnalogOutputInitializationViewModel(wizard, id);
                    break;
                case VerificationSteps.AnalogOutput1:
                    page = new Welbetor.IA.VerificationTool.UI.ViewModel.AnalogOutputWizardViewModel(wizard, id, AOTypes.AO1);
                    break;
                case VerificationSteps.AnalogOutput2:
                    // AnalogOutputWizardViewModel here is the same shared class as for
                    // AnalogOutput1, resolved through the using directive; only the AOTypes
                    // argument differs.
                    page = new AnalogOutputWizardViewModel(wizard, id, AOTypes.AO2);
                    break;
                case VerificationSteps.PulseOutputInitialization:
                    page = new Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel.PulseOutputInitializationViewModel(wizard, id);
                    break;
                case VerificationSteps.PulseOutput1:
                    // Pulse output steps reuse AOTypes.AO1 and AO2 to tell the two pulse pages
                    // apart.
                    page = new Welbetor.IA.VerificationTool.UI.ViewModel.PulseOutputWizardViewModel(wizard, id, AOTypes.AO1);
                    break;
                case VerificationSteps.PulseOutput2:
                    page = new Welbetor.IA.VerificationTool.UI.ViewModel.PulseOutputWizardViewModel(wizard, id, AOTypes.AO2);
                    break;
                case VerificationSteps.AnalogInputInitialization:
                    page = new Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel.AnalogInputInitializationViewModel(wizard, id);
                    break;
                case VerificationSteps.AnalogInput:
                    page = new Welbetor.IA.VerificationTool.UI.ViewModel.AnalogInputWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.InsResistanceInitialization:
                    page = new Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel.InsResistanceInitializationViewModel(wizard, id);
                    break;
                case VerificationSteps.InsResistanceEX1C:
                    // The three insulation resistance steps share one page class, distinguished
                    // only by ResistanceTypes.
                    page = new Welbetor.IA.VerificationTool.UI.ViewModel.InsResistanceWizardViewModel(wizard, id, Welbetor.IA.VerificationTool.Datatypes.ResistanceTypes.EX1_C);
                    break;
                case VerificationSteps.InsResistanceAC:
                    page = new Welbetor.IA.VerificationTool.UI.ViewModel.InsResistanceWizardViewModel(wizard, id, Welbetor.IA.VerificationTool.Datatypes.ResistanceTypes.AC);
                    break; 
                case VerificationSteps.InsResistanceBC:
                    page = new Welbetor.IA.VerificationTool.UI.ViewModel.InsResistanceWizardViewModel(wizard, id, Welbetor.IA.VerificationTool.Datatypes.ResistanceTypes.BC);
                    break;
                case VerificationSteps.TransmitterInitialization:
                    page = new Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel.TransmitterInitializationViewModel(wizard, id);
                    break;
                case VerificationSteps.TransmitterAO1:
                    // Only the AO1 variant of the transmitter page is created here.
                    page = new Welbetor.IA.VerificationTool.UI.ViewModel.TransmitterWizardViewModel(wizard, id, AOTypes.AO1);
                    break; 
                case VerificationSteps.GeneralReport:
                    page = new Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel.VerificationReportViewModel(wizard, id);
                    break; 
            }
            return page;
        }

        public System.Collections.Generic.IList<string> PageNames
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Id of the page the wizard opens first; which step it is depends on the numeric values of
        /// VerificationSteps.
        /// </summary>
        public int FirstPage
        {
            get { return 1; }
        }
    }
}
