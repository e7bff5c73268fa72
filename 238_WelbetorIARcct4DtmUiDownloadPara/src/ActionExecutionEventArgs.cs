using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters
{
    /// <summary>
    /// Event Args for end actions
    /// </summary>
    public class ActionExecutionEventArgs: EventArgs
    {
    }
}
