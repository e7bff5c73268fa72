using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters
{
    ///<summary>
    ///The delegate defines to Perform actions
    ///</summary>
    ///<param name="sender">Action to be perform</param>
    ///<param name="e">Action execution event argument</param>
    public delegate void ActionExecution(object sender, ActionExecutionEventArgs e);
}
