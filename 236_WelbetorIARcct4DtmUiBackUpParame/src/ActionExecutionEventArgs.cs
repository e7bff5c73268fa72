namespace Welbetor.IA.Rcct4.Dtm.Ui.BackUpParameters
{
    /// <summary>
    /// Delegates the backup parameter execution.
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">argument e</param>
    public delegate void ActionExecution(object sender, ActionExecutionEventArgs e);

    /// <summary>
    /// User interface component's event value to pass to viewmodel
    /// </summary>
    public class ActionExecutionEventArgs : System.EventArgs
    {
    }
}
