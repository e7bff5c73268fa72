/*
 * Phases of a take-reference run, numbered 0 to 3.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.TakeReference
{
    public enum TakeReferenceSteps
    {
        Start = 0,

        Executing,

        Finished,

        Canceled
    }
}
