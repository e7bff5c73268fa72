/*
 * Step indices for analog output verification: Connection first, then Result.
 */
namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.AnalogOutput
{
    public enum AnalogOutputVerificationSteps : int
    {
        Connection = 0,
        Result = 1
                   
    }

}
