/*
 * Two stages: Connection (0), then MeasureResistance (1).
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.InsResistance
{
    public enum InsResistanceVerificationSteps
    {
        Connection,                 
        MeasureResistance,          
    }
}
