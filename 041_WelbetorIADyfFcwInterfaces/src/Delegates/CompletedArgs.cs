namespace Welbetor.IA.Dyf.Fcw.Interfaces.Delegates
{
    using System;

    /// <summary>
    /// On complete function handler.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The empty event arguments.
    /// </param>
    public delegate void CompletedArgs(object sender, EventArgs e);
}
