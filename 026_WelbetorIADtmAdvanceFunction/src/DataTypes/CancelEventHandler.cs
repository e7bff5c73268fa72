namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    /// <summary>
    /// Delegate signature for signalling a cancel request
    /// </summary>
    public delegate bool CancelEventHandler(object sender, CancelEventArgs e);
}
