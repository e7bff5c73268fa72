namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    #region public delegates

    /// <summary>
    /// Delegate signature for signalling function actions changed
    /// </summary>
    public delegate void FunctionActionsChanged (object sender, FunctionActionsChangedEventArgs e);

    #endregion // public delegates
}
