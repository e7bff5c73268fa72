namespace Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup
{
    /// <summary>
    /// Delegate object for UpdatePrimaryDiameterMaterial Event
    /// </summary>
    /// <param name="sender">Event Sender</param>
    /// <param name="e">Event Arguments</param>
    public delegate void UpdatePrimaryDiameterMaterial(object sender, BoolEventArg e);
}
