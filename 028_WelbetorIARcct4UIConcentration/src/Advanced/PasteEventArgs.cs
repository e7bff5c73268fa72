using System;
using System.Linq;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// Special events for pasting clipboard data to a datagrid rowindex
    /// </summary>
    public class PasteEventArgs : EventArgs
    {
        /// <summary>
        /// When the user wants to paste, the row selected
        /// will be the topmost row. We will paste the data from the lower
        /// rows down.
        /// </summary>
        /// <param name="startingRowIndex">0, 1, or 2</param>
        public PasteEventArgs(int startingRowIndex)
        {
            // StartingRowIndex is the first row that receives the pasted values.
            this.StartingRowIndex = startingRowIndex;
        }

        /// <summary>
        /// A parameter for event identification. EV or MV
        /// </summary>
        /// <param name="param">EV or MV</param>
        public PasteEventArgs(String param)
        {
            // This constructor leaves StartingRowIndex at 0. PasteFromClipboard sets the index
            // afterwards, and it passes "ev" or "mv" in lower case.
            this.Param = param;
        }

        /// <summary>
        /// A parameter for event identification. EV or MV
        /// </summary>
        public String Param { get; set; }

        /// <summary>
        /// When the user wants to paste, the row selected
        /// will be the topmost row. We will paste the data from the lower
        /// rows down.
        /// </summary>
        /// <returns>0, 1, or 2</returns>
        public int StartingRowIndex { get; set; }
    }
}
