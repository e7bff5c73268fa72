/*
 * Stages of analog input verification: connect, enter a value, read it, then the result.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogInput
{
    /// <summary>
    /// Stages follow in declaration order, so Connection is 0 and Result is 3.
    /// </summary>
    public enum AnalogInputVerificationSteps
    {
        Connection,                 
        EnterMeasuredValue,         
        ReadingMeasuredValue,       
        Result,
    }
}
