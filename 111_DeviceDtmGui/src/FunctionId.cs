namespace DeviceDtm.Gui
{
    /// <summary>
    /// Ids of the user interface functions, as a constant for the DtmUserInterfaceFunction
    /// attribute. The values are those of DeviceDtm.Dtm.KnownFunctions.
    /// </summary>
    public enum FunctionId
    {
        OnlineParameterMainView = 1,
        DeviceRevisionSelectionFunction = 2001,
    }

    /// <summary>
    /// Function ids of the RCCT3 output 1 loop test and the signal characterizer
    /// (DeviceDtm.Dtm.KnownFunctions: 9 and 8).
    /// </summary>
    public enum UiFunctionTypeEnumeration : uint
    {
        SIGNAL_CHARACTERIZER = 8,
        LOOP_TEST = 9,
    }

    /// <summary>
    /// Control type of the function controls, cast to Fdt.Deployment.UiControlType: every
    /// control here is a YWpfFunction, so a WPF control.
    /// </summary>
    public enum UiControlTypeEnumeration
    {
        YWPFFUNCTIONCONTROL = Fdt.Deployment.UiControlType.Wpf,
    }
}
