/*
 * Phases of a standard verification run, numbered 0 to 3.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Standard
{
    public enum StandardVerificationSteps
    {
        Start = 0,

        Executing,

        Finished,

        Canceled
    }
}
