/*
 * Event arguments that carry one settable object of arbitrary state.
 */
using System;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    public class CancelEventArgs : EventArgs
    {
        public object State { get; set; }
    }
}
