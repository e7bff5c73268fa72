namespace Welbetor.Dtm.EddlViewControl
{
    using Welbetor.Dtm.IF.Common.DeviceObject.CommunicationFunctions;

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
