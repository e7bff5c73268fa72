/*
 * Event argument type that carries no data beyond EventArgs itself.
 */
using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3
{
    public class VerificationActionExecutionEventArgs : EventArgs
    {
        public VerificationActionExecutionEventArgs()
        {
        }
    }
}
