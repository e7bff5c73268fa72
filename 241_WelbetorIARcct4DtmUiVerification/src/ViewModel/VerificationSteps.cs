/*
 * Lists the verification process steps. Values count up from Simulator at zero, so each member's
 * number follows from its position.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    /// <summary>
    /// Steps of Verification process
    /// </summary>
    internal enum VerificationSteps
    {
        Simulator = 0,

        StartView,

        SelectedDataLoadOption,

        Initialization,

        Standard,

        TubeHealthCheck,

        TakeReference,

        Trend,

        DisplayTrendGraph,

        GeneralReport
    }
}
