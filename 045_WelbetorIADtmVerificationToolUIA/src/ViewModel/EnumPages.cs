namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    /// <summary>
    /// Pages the initialization overview opens, by their VerificationSteps ids.
    /// </summary>
    internal enum EnumPages
    {
        STD_CIRCUIT_CHECK = VerificationSteps.Standard,
        AC_OUTPUT_CALIBRATION_SETUP = VerificationSteps.AnalogOutputInitialization,
        PULSE_OUTPUT_CALIBRATION_SETUP = VerificationSteps.PulseOutputInitialization,
        AC_INPUT_CALIBRATION_AI_SELECTION = VerificationSteps.AnalogInputInitialization,
        INS_RESISTANCE_INTRODUCTION = VerificationSteps.InsResistanceInitialization,
        FLOW_HART_PARAM_MAGNETIC_BATCH = VerificationSteps.TransmitterInitialization,
        REPORT = VerificationSteps.GeneralReport
    }
}
