/*
 * Lists the states of a tube health check: Start, Executing, Finished and Canceled; Start is the
 * default value 0.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.TubeHealthCheck
{
    public enum TubeHealthCheckSteps
    {
        Start,
        Executing,
        Finished,
        Canceled
    }
}
