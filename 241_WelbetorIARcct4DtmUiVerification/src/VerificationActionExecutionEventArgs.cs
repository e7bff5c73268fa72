/*
 * Empty event-argument type that carries no data beyond System.EventArgs itself.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2
{
    public class VerificationActionExecutionEventArgs : System.EventArgs
    {
        public VerificationActionExecutionEventArgs()
        {
        }
    }
}
