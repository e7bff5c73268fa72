namespace Welbetor.Dtm.EddlViewControl
{

    /// <summary>
    /// The interface EddlCommunicationFuncionExecutor
    /// </summary>
    public interface EddlCommunicationFuncionExecutor
    {
        /// <summary>
        /// Gets the functionManager.
        /// </summary>
        CommunicationFunctionManager FunctionManager { get; }
    }
}
