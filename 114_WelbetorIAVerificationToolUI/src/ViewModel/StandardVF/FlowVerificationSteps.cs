/*
 * Runs the flow check first and the no-flow check after it, then the LCD test, appearance check
 * and total result.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    public enum FlowVerificationSteps
    {
        RunningVerificationFlow,
        ContinuingFlowNoFlow,
        RunningVerificationNoFlow,
        VerificationCompleted,
        LCDTest,
        PhysicalAppearance,
        TotalResult
    }
}
