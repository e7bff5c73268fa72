/*
 * Step indices for analog input verification: Connection first, then Result.
 */
namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.AnalogInput
{
    public enum AnalogInputVerificationSteps : int
    {
         Connection = 0,
         Result = 1
                   
    }
}
