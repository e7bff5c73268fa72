namespace Welbetor.IA.Ofc.Interfaces
{
    /// <summary>
    /// OFC internal interface
    /// </summary>
    public interface IOfcContext
    {
        /// <summary>
        /// Returns the Proxy agent of the OFC
        /// </summary>
        IUiDataAccessProxyAgent UiDataAccessProxyAgent { get; }

        /// <summary>
        /// Returns the internal OFC function handler
        /// </summary>
        IOfcUiFunction OfcUiFunction { get; }
    }
}
