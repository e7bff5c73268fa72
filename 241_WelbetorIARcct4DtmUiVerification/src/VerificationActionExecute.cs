namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2
{
    using Model;

    /// <summary>
    /// Request logic from view
    /// </summary>
    /// <param name="sender">Source</param>
    /// <param name="e">Argurments</param>
    public delegate void VerificationActionExecute(object sender, VerificationActionExecutionEventArgs e);
}
