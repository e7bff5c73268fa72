namespace DeviceDtm.Gui
{
    /// <summary>
    /// Result a method dialog returns to the running method (RetVal of
    /// MethodResultsUpdateRequestMessage): 1 when the operator confirms, 3 when the method is
    /// aborted (the value the device model presets for a dialog closed without a result).
    /// </summary>
    public enum MethodResultType
    {
        OK = 1,
        Cancel = 3,
    }
}
