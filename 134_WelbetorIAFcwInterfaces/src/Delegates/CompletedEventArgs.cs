using System;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw.Interfaces.Delegates
{
    /// <summary>
    /// Callback event argument class of FcwWizardContext.OnSaveCompleted event
    /// </summary>
    public class CompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Result of the process
        /// </summary>
        public Result Result { get; set; }
    }
}
