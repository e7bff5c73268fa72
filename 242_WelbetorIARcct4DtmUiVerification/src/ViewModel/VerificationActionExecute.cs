/*
 * Declares the verification steps in order, Simulator = 0 through GeneralReport = 9, visible only
 * inside this assembly, and a public handler delegate that takes a sender and a
 * VerificationActionExecutionEventArgs.
 */
using System;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    /// <summary>
    /// Steps of the verification.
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

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3
{
    /// <summary>
    /// Delegate VerificationActionExecute
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void VerificationActionExecute(object sender, VerificationActionExecutionEventArgs e);
}
