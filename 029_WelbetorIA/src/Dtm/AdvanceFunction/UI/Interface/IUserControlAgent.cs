namespace Welbetor.IA.Dtm.AdvanceFunction.UI.Interface
{
    /// <summary>
    /// Defines the methods to be called from the server.
    /// </summary>
    public interface IUserControlAgent
    {
         /// <summary>
        /// Creates the advance functions control.
        /// </summary>
        /// <returns>The created advance functions control.</returns>
        object CreateControl();

        /// <summary>
        /// Gets the function provider.
        /// </summary>
        /// <returns>The created function provider.</returns>
        IFunctionProvider GetFunctionProvider();
    }
}
