namespace Welbetor.IA.Rcct.Common.Interfaces
{
    using Welbetor.IA.Rcct.Common.Utilities;

    /// <summary>
    /// Required interface for RemoteClient to operate. Provides access to variables exposed within the DVT
    /// </summary>
    public interface IFunctionContext
    {
        /// <summary>
        /// This gives the remote client access to shared context values.
        /// </summary>
        FunctionContext FunctionContext { get; set; }
    }
}
