namespace Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup
{
    /// <summary>
    /// Delegate object for UpdatePipeDiameterStatus Event
    /// </summary>
    /// <param name="sender">Event Sender</param>
    /// <param name="e">Event Arguments</param>
    public delegate void UpdatePipeDiameterStatus(object sender, BoolEventArg e);
}
