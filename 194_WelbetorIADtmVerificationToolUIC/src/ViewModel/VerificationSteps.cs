using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM.Attributes;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    /// <summary>
    /// Define the steps of verification process.
    /// </summary>
    enum VerificationSteps
    {
        /// <summary>
        /// Prepare the simulator.
        /// </summary>
        Simulator = 0,

        /// <summary>
        /// Active the application.
        /// </summary>
        ActiveCode,

        /// <summary>
        /// Select load data or not.
        /// </summary>
        SelectedDataLoadOption,

        /// <summary>
        /// Initialize the device.
        /// </summary>
        Initialization,
        /// <summary>
        /// Execute the standard verification.
        /// </summary>
        Standard,

        /// <summary>
        /// Do analog Initialization.
        /// </summary>
        AnalogOutputInitialization,
        /// <summary>
        /// Execute analog output 1 verification.
        /// </summary>
        AnalogOutput1,
        /// <summary>
        /// Execute analog output 2 verification.
        /// </summary>
        AnalogOutput2,

        /// <summary>
        /// Do pulse output Initialization.
        /// </summary>
        PulseOutputInitialization,
        /// <summary>
        /// Execute pulse output 1 verification.
        /// </summary>
        PulseOutput1,
        /// <summary>
        /// Execute pulse output 2 verification.
        /// </summary>
        PulseOutput2,

        /// <summary>
        /// Do Analog Input Initialization.
        /// </summary>
        AnalogInputInitialization,
        /// <summary>
        /// Execute Analog Input verification.
        /// </summary>
        AnalogInput,

        /// <summary>
        /// Do insulation Resistance check Initialization.
        /// </summary>
        InsResistanceInitialization,
        /// <summary>
        /// Execute insulation Resistance(EX1-C) check.
        /// </summary>
        InsResistanceEX1C,
        /// <summary>
        /// Execute insulation Resistance(AC) check.
        /// </summary>
        InsResistanceAC,
        /// <summary>
        /// Execute insulation Resistance(BC) check.
        /// </summary>
        InsResistanceBC,

        /// <summary>
        /// Do Transmitter Characteristic verification Initialization.
        /// </summary>
        TransmitterInitialization,
        /// <summary>
        /// Execute Transmitter Characteristic verification AO1 output.
        /// </summary>
        TransmitterAO1,
        /// <summary>
        /// Get the result of whole verification.
        /// </summary>
        GeneralReport
    }
}
