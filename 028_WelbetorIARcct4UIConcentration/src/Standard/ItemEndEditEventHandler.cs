using System;

namespace Welbetor.IA.Rcct4.UI.Concentration.Standard
{
    /// <summary>
    /// Delegate for ItemEndEditEventHandler
    /// </summary>
    /// <param name="sender">Sender of the object</param>
    /// <param name="e">Event details</param>
    public delegate void ItemEndEditEventHandler(object sender, EventArgs e);
}
