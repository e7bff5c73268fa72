/*
 * Builds the view model for each wizard step on demand. The wizard passes a numeric page id, and
 * CreatePage maps it to a VerificationSteps value and constructs the matching view model with the
 * same wizard and id. For output, transmitter and resistance steps, an extra AOTypes or
 * ResistanceTypes argument tells otherwise identical page classes which instance or measurement
 * they handle. Pages that derive from WizardPageBase are given the inherited VerificationContext
 * before being returned. FirstPage tells the wizard which id to request first.
 */
using Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Activation;
using Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Model;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    /// <summary>
    /// Serves as the page factory for the wizard: pages are created only when the wizard asks for
    /// an id, not all at once.
    /// </summary>
    internal class VerificationWizard : VerificationWizardBase, IWizardPageProvider
    {    
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            // The cast does not validate the id. An id with no matching case below leaves page
            // null, and the wizard receives that null.
            VerificationSteps pageID = (VerificationSteps)id;
            IWizardPage page = null;
            switch (pageID)
            {
                case VerificationSteps.Simulator:
                    page = new VerificationParameterViewModel(wizard, id); 
                    break;
                case VerificationSteps.ActiveCode:
                    page = new ActivateViewModel(wizard, id); 
                    break;
                case VerificationSteps.SelectedDataLoadOption:
                    page = new SelectFlowSensorTypeViewModel(wizard, id);
                    break;
                case VerificationSteps.Initialization:
                    page = new InitializationViewModel(wizard, id); 
                    break;
                case VerificationSteps.Standard:
                    page = new StandardWizardViewModel(wizard, id);
                    break;
                //AO
                case VerificationSteps.AnalogOutputInitialization:
                    page = new AnalogOutputInitializationViewModel(wizard, id); 
                    break;
                case VerificationSteps.AnalogOutput1:
                    // Both analog output steps share one view model class and differ only in the
                    // AOTypes argument.
                    page = new AnalogOutputWizardViewModel(wizard, id, AOTypes.AO1);
                    break;
                case VerificationSteps.AnalogOutput2:
                    page = new AnalogOutputWizardViewModel(wizard, id, AOTypes.AO2);
                    break;
                //AO
                //PO
                case VerificationSteps.PulseOutputInitialization:
                    page = new PulseOutputInitializationViewModel(wizard, id);
                    break;
                case VerificationSteps.PulseOutput1:
                    // Pulse output pages reuse AOTypes, the enum the analog output pages use, to
                    // tell the first pulse page from the second.
                    page = new PulseOutputWizardViewModel(wizard, id, AOTypes.AO1);
                    break;
                case VerificationSteps.PulseOutput2:
                    page = new PulseOutputWizardViewModel(wizard, id, AOTypes.AO2);
                    break;
                //PO
                //AI
                case VerificationSteps.AnalogInputInitialization:
                    page = new AnalogInputInitializationViewModel(wizard, id); 
                    break;
                case VerificationSteps.AnalogInput:
                    page = new AnalogInputWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.InsResistanceInitialization:
                    page = new InsResistanceInitializationViewModel(wizard, id);
                    break;
                case VerificationSteps.InsResistanceEX1C:
                    // The three insulation resistance steps share one view model, and the
                    // ResistanceTypes value is the only difference between them.
                    page = new InsResistanceWizardViewModel(wizard, id, ResistanceTypes.Ex1c);
                    break;
                case VerificationSteps.InsResistanceAC:
                    page = new InsResistanceWizardViewModel(wizard, id, ResistanceTypes.Ac);
                    break;
                case VerificationSteps.InsResistanceBC:
                    page = new InsResistanceWizardViewModel(wizard, id, ResistanceTypes.Bc);
                    break;
                //AI
                case VerificationSteps.TransmitterInitialization:
                    page = new TransmitterInitializationViewModel(wizard, id); 
                    break;
                case VerificationSteps.TransmitterAO1:
                    // Only AO1 has a transmitter step; no case builds a transmitter page for AO2.
                    page = new TransmitterWizardViewModel(wizard, id,AOTypes.AO1); 
                    break;
                case VerificationSteps.GeneralReport:
                    page = new VerificationReportViewModel(wizard, id);
                    break;
            }
            // Initialize page if it's general one
            if (page is WizardPageBase)
            {
                (page as WizardPageBase).Initialize(this.VerificationContext);
            }
            // By this point Initialize has run for WizardPageBase pages, so they reach the wizard
            // with the verification context already set. Other IWizardPage types are returned as
            // constructed.
            return page;
        }

        public int FirstPage
        {
            // Id 1 goes through CreatePage like any other id, so the starting page is whichever
            // VerificationSteps member has the value 1.
            get { return 1; }
        }

        /// <summary>
        /// Always null: this provider supplies no page names.
        /// </summary>
        public System.Collections.Generic.IList<string> PageNames
        {
            get { return null; }
        }
    }
}
