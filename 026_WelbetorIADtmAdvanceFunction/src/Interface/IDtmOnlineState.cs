using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvanceFunction.Interface
{
    /// <summary>
    /// Interface for broadcasting online state change message to the device UI
    /// </summary>
    public interface IDtmOnlineState
    {
        /// <summary>
        /// Event to change DTM online state
        /// </summary>
        event DtmOnlineStateChanged OnDtmOnlineStateChanged;
    }
}
