using System;

namespace Welbetor.IA.Fcw.Interfaces
{
    /// <summary>
    /// Callback event argument class for the InitializedSequenceCompleted event
    /// </summary>
    public class InitializeCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Result of the Initialize function
        /// </summary>
        public WizardResultCode resultCode { get; set; }

        /// <summary>
        /// constructor with result code
        /// </summary>
        /// <param name="result"></param>
        public InitializeCompletedEventArgs(WizardResultCode result)
        {
            // The result code is stored as given; the setter stays public, so handlers can change
            // it after construction.
            resultCode = result;
        }
    }
}
