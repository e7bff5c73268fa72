namespace Welbetor.IA.Dyf.Fcw.Interfaces.Delegates
{
    /// <summary>
    /// Initialization completed
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The initialize completed event arguments.</param>
    public delegate void InitializedSequenceCompleted(object sender, InitializeCompletedEventArgs e);
}
