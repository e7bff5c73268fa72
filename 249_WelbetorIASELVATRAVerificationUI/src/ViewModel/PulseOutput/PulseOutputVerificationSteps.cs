/*
 * Step indices for pulse output verification: Connection first, then Result.
 */
namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.PulseOutput
{
    public enum PulseOutputVerificationSteps : int
    {
        Connection = 0,
        Result = 1
    }

}
