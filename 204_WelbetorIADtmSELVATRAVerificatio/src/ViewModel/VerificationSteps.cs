/*
 * Internal enum of verification stages; with no explicit values they number 0 (Simulator) through
 * 12 (GeneralReport) in declaration order.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.ViewModel
{
    /// <summary>
    /// Define all verification stage.
    /// </summary>
    internal enum VerificationSteps
{
    Simulator ,
    StartView ,
    ActiveCode ,
    SelectedDataLoadOption ,
    Initialization ,
    Standard ,
    PhysicalAppearance ,
    Display ,
    AnalogOutput ,
    PulseOutput ,
    StatusOutput ,
    AnalogInput ,
    GeneralReport            
}
}
