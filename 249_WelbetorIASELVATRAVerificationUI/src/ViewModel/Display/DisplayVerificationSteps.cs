/*
 * Six display verification step indices, numbered consecutively from zero to five.
 */
namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.Display
{
    public enum DisplayVerificationSteps : int
    {
        Display = 0,
        Display1 = 1,
        Display2 = 2,
        Display3 = 3,
        Display4 = 4,
        Display5 = 5
    }
}
