namespace Welbetor.IA.Fcw.UI.Wizard
{
    /// <summary>
    /// Ids of the wizard's custom actions, as offered to the frame and passed back to
    /// FunctionProvider.InvokeCustomAction.
    /// </summary>
    public enum FcwCustomActionId
    {
        Initialize = 0,
        Import = 1,
        Export = 2,
        Report = 3,
        Back = 4,
        Next = 5,
        Exit = 6
    }
}
