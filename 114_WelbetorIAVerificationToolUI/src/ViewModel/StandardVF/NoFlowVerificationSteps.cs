/*
 * Puts the no-flow check first, so the names shared with FlowVerificationSteps carry different
 * numeric values here.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    public enum NoFlowVerificationSteps
    {
        RunningVerificationNoFlow,
        ContinuingFlowNoFlow,
        RunningVerificationFlow,
        VerificationCompleted,
        LCDTest,
        PhysicalAppearance,
        TotalResult
    }
}
