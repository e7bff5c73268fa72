/*
 * Numbers the verification wizard's steps from 0 to 19. The pulse-output page passes PulseOutput1
 * (9) or PulseOutput2 (10) to Wizard.GoNext to open the matching output step.
 */
namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    internal enum VerificationSteps
    {
        Simulator = 0,
        ActiveCode = 1,
        SelectedDataLoadOption = 2,
        Initialization = 3,
        Standard = 4,
        AnalogOutputInitialization = 5,
        AnalogOutput1 = 6,
        AnalogOutput2 = 7,
        PulseOutputInitialization = 8,
        PulseOutput1 = 9,
        PulseOutput2 = 10,
        AnalogInputInitialization = 11,
        AnalogInput = 12,
        InsResistanceInitialization = 13,
        InsResistanceEX1C = 14,
        InsResistanceAC = 15,
        InsResistanceBC = 16,
        TransmitterInitialization = 17,
        TransmitterAO1 = 18,
        GeneralReport = 19
    }
}
