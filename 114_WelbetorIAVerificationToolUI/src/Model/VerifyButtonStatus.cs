namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Values of the device's "Verification Execution" parameter that StandardVFSequence reads
    /// (GetVerificationExecutionValue) and writes: 0 not executed, 1 executed.
    /// </summary>
    public enum VerifyButtonStatus
    {
        Never = 0,
        ExecutedFromConnectSensorMode = 1
    }
}
