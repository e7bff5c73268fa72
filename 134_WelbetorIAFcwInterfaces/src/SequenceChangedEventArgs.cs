using System;
using Welbetor.IA.Fcw.Datatypes;

namespace Welbetor.IA.Fcw.Interfaces
{
    /// <summary>
    /// SequenceChanged callback delegate declaration
    /// </summary>
    /// <param name="sender">Event invoker</param>
    /// <param name="e">SequenceChanged argumented</param>
    public delegate void SequenceChanged(object sender, SequenceChangedEventArgs e);

    /// <summary>
    /// Callback event arguments class for SequenceChanged event
    /// </summary>
    public class SequenceChangedEventArgs : EventArgs
    {
        /// <summary>
        /// SequencedChanged argument Constructor
        /// </summary>
        /// <param name="modeType"></param>
        public SequenceChangedEventArgs(FlowConfigModeType modeType)
        {
            // The mode is stored as given; the setter stays public, so it can be changed after the
            // event is raised.
            this.mode = modeType;
        }

        /// <summary>
        /// Mode used for generating the sequence
        /// </summary>
        public FlowConfigModeType mode { get; set; }
    }
}
