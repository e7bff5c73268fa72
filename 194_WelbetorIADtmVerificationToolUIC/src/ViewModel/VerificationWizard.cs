/*
 * Supplies the wizard pages for this device family's verification. The Wizard asks CreatePage for
 * a page by numeric id, and the id is read as a VerificationSteps value and mapped to a view
 * model. That view model is then initialized with the VerificationContext inherited from
 * VerificationWizardBase. Several steps reuse one view model class, passing a channel or
 * resistance type to pick the output or measurement it handles.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Activation;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    class VerificationWizard : VerificationWizardBase, IWizardPageProvider
    {
        /// <summary>
        /// Builds a new page instance on each call and also passes the id to the view model's
        /// constructor. Ids with no matching case return null.
        /// </summary>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            // Casting an int to an enum never fails, so an unknown id simply reaches the default
            // branch.
            VerificationSteps pages = (VerificationSteps)id;
            IWizardPage result = null;

            switch (pages)
            {
                case VerificationSteps.Simulator:
                    result = new VerificationParameterViewModel(wizard, id);
                    break;
                case VerificationSteps.ActiveCode:
                    result = new ActivateViewModel(wizard, id);
                    break;
                case VerificationSteps.SelectedDataLoadOption:
                    result = new SelectFlowSensorTypeViewModel(wizard, id);
                    break;
                case VerificationSteps.Initialization:
                    result = new InitializationViewModel(wizard, id);
                    break;
                case VerificationSteps.Standard:
                    result = new StandardWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.AnalogOutputInitialization:
                    result = new AnalogOutputInitializationViewModel(wizard, id);
                    break;
                // Both analog output steps share AnalogOutputWizardViewModel and differ only in
                // the AOTypes channel passed.
                case VerificationSteps.AnalogOutput1:
                    result = new AnalogOutputWizardViewModel(wizard, id, AOTypes.AO1);
                    break;
                case VerificationSteps.AnalogOutput2:
                    result = new AnalogOutputWizardViewModel(wizard, id, AOTypes.AO2);
                    break;
                case VerificationSteps.PulseOutputInitialization:
                    result = new PulseOutputInitializationViewModel(wizard, id);
                    break;
                // The pulse output steps also select their channel with AOTypes: AO1 for the first
                // pulse output and AO2 for the second.
                case VerificationSteps.PulseOutput1:
                    result = new PulseOutputWizardViewModel(wizard, id, AOTypes.AO1);
                    break;
                case VerificationSteps.PulseOutput2:
                    result = new PulseOutputWizardViewModel(wizard, id, AOTypes.AO2);
                    break;
                case VerificationSteps.AnalogInputInitialization:
                    result = new AnalogInputInitializationViewModel(wizard, id);
                    break;
                case VerificationSteps.AnalogInput:
                    result = new AnalogInputWizardViewModel(wizard, id);
                    break;
                case VerificationSteps.InsResistanceInitialization:
                    result = new InsResistanceInitializationViewModel(wizard, id);
                    break;
                // The three insulation-resistance steps share one view model and select the
                // measurement through ResistanceTypes: EXC, AC or BC.
                case VerificationSteps.InsResistanceEX1C:
                    result = new InsResistanceWizardViewModel(wizard, id, Welbetor.IA.VerificationTool.Datatypes.ResistanceTypes.EXC);
                    break;
                case VerificationSteps.InsResistanceAC:
                    result = new InsResistanceWizardViewModel(wizard, id, Welbetor.IA.VerificationTool.Datatypes.ResistanceTypes.AC);
                    break;
                case VerificationSteps.InsResistanceBC:
                    result = new InsResistanceWizardViewModel(wizard, id, Welbetor.IA.VerificationTool.Datatypes.ResistanceTypes.BC);
                    break;
                case VerificationSteps.TransmitterInitialization:
                    result = new TransmitterInitializationViewModel(wizard, id);
                    break;
                // Only one transmitter step exists here, and it is fixed to the AO1 channel.
                case VerificationSteps.TransmitterAO1:
                    result = new TransmitterWizardViewModel(wizard, id, AOTypes.AO1);
                    break;
                case VerificationSteps.GeneralReport:
                    result = new VerificationReportViewModel(wizard, id);
                    break;
                // Unlisted steps produce no page, so result stays null and is returned as it is.
                default:
                    break;
            }
            // Initialize receives the context only for pages derived from WizardPageBase. The is
            // test is false for null, so the default case skips initialization, and other
            // IWizardPage implementations are returned uninitialized.
            if (result is WizardPageBase)
            {
                (result as WizardPageBase).Initialize(this.VerificationContext);
            }
            return result;
        }
        /// <summary>
        /// Returns null, so this provider supplies no page names.
        /// </summary>
        public IList<string> PageNames
        {
            get { return null; }
        }

        /// <summary>
        /// Starting page id. CreatePage casts it to VerificationSteps, so which step opens first
        /// depends on that enum's numbering.
        /// </summary>
        public int FirstPage
        {
            get { return 1; }
        }
    }
}
