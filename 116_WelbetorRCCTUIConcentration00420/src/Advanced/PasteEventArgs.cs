using System;

namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
{
    /// <summary>
    /// Arguments for <see cref="DataGridViewModel.PasteFromClipboardEvent"/>
    /// </summary>
    public class PasteEventArgs : EventArgs
    {
        /// <summary>
        /// Starting Row Index
        /// </summary>
        /// <param name="startingRowIndex">the start Row Index</param>
        public PasteEventArgs(int startingRowIndex)
        {
            // Each constructor sets only its own property; the other keeps its default.
            this.StartingRowIndex = startingRowIndex;
        }

        /// <summary>
        /// Get Parameter
        /// </summary>
        /// <param name="param">the parameter</param>
        public PasteEventArgs(string param)
        {
            // Receives the column key ("ev" or "mv") from PasteFromClipboard; the caller then sets
            // StartingRowIndex.
            this.Param = param;
        }

        /// <summary>
        /// Get or Set Param
        /// </summary>
        public string Param { get; set; }

        /// <summary>
        /// Get or Set Starting Row Index
        /// </summary>
        public int StartingRowIndex { get; set; }
    }
}
