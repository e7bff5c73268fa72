/*
 * Single step index for physical appearance verification, numbered zero.
 */
namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.PhysicalAppearance
{
    public enum PhysicalAppearanceVerificationSteps : int
    {
        PhysicalAppearance = 0
    }
}
