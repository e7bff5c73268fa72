
/*
 * Step indices for status output verification: Connection first, then Result.
 */
namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.StatusOutput
{
    public enum StatusOutputVerificationSteps : int
    {
        Connection = 0,
        Result = 1
    }
}
