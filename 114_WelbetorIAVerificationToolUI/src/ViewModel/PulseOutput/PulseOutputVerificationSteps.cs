/*
 * Three stages in order: Connection (0), Verificating (1), Completed (2).
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.PulseOutput
{
    public enum PulseOutputVerificationSteps
    {
        Connection,             
        Verificating,       
        Completed,
    }
}
