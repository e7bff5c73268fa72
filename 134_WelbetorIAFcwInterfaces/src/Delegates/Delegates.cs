using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw.Interfaces.Delegates
{
    /// <summary>
    /// Callback delegate declaration for the OnSaveCompleted event
    /// </summary>
    /// <param name="sender">Event invoker</param>
    /// <param name="e">Result of the save operation</param>
    public delegate void CompletedArgs(object sender, CompletedEventArgs e);

    /// <summary>
    /// Callback delegate declaration for InitializedSequenceCompleted event
    /// </summary>
    /// <param name="sender">Event invoker</param>
    /// <param name="e">Result code from Initialize method</param>
    public delegate void InitializedSequenceCompleted(object sender, InitializeCompletedEventArgs e);

    /// <summary>
    /// Callback delegate declaration for a change of the flow configuration mode
    /// </summary>
    /// <param name="mode">New flow configuration mode</param>
    public delegate void ModeChanged(FlowConfigModeType mode);
}
