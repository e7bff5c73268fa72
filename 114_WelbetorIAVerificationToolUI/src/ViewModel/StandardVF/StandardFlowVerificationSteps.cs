/*
 * Runs the flow and no-flow checks in turn after the start step and before the LCD and appearance
 * steps.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    public enum StandardFlowVerificationSteps
    {
        StartVerification,
        RunningVerification_Flow,
        RunningVerification_NoFlow,
        LCDTest,
        PhysicalAppearance,
        TotalResult
    }
}
