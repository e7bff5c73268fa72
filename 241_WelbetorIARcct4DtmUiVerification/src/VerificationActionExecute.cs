namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2
{

    /// <summary>
    /// Request logic from view
    /// </summary>
    /// <param name="sender">Source</param>
    /// <param name="e">Argurments</param>
    public delegate void VerificationActionExecute(object sender, VerificationActionExecutionEventArgs e);
}
