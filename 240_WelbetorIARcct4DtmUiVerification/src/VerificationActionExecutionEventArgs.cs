using System;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification
{
    /// <summary>
    /// Tells that a verification action started or completed, and in which state of the
    /// verification it did; the UI function shows the custom actions of that state.
    /// </summary>
    public class VerificationActionExecutionEventArgs : EventArgs
    {
        public VerificationActionExecutionEventArgs(VerificationState state)
        {
            this.State = state;
        }

        /// <summary>
        /// The verification state the action belongs to.
        /// </summary>
        public VerificationState State { get; private set; }
    }
}
