/*
 * Single step index for standard verification: circuit device status, numbered zero.
 */
namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.Standard
{
    public enum StandardVerificationSteps : int
    {
        CircuitDeviceStatus = 0    
    }
}
