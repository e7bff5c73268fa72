namespace Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup
{
    /// <summary>
    /// Delegate object for updating the primary diameter and temperature
    /// </summary>
    /// <param name="sender">Event Sender</param>
    /// <param name="e">Event Arguments</param>
    public delegate void UpdatePrimaryDiameterAndTempStatus(object sender, BoolEventArg e);
}
