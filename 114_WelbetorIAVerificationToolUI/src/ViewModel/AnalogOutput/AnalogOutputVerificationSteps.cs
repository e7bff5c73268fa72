/*
 * Each current from 4 mA through 12 mA to 20 mA has a setup step followed by an in-progress step,
 * and Completed ends the sequence.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogOutput
{
    public enum AnalogOutputVerificationSteps
    {
        Connection,
        Verification4mA,
        Verificating4mA,
        Verification12mA,
        Verificating12mA,
        Verification20mA,
        Verificating20mA,
        Completed,
    }
}
