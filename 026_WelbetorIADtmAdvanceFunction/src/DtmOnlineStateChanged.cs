using System;

namespace Welbetor.IA.Dtm.AdvanceFunction
{
    #region public delegates

    /// <summary>
    /// Delegate signature for signalling DTM online state changed
    /// </summary>
    public delegate void DtmOnlineStateChanged(Object sender, DataTypes.DtmOnlineStateChangedEventArgs e);

    #endregion //public delegates
}
