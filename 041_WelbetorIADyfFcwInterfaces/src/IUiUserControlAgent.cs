namespace Welbetor.IA.Dyf.Fcw.Interfaces
{
    /// <summary>
    /// The UI user control agent interface.
    /// </summary>
    public interface IUiUserControlAgent
    {
        /// <summary>
        /// Gets the function provider.
        /// </summary>
        /// <returns>
        /// Function provider.
        /// </returns>
        IFunctionProvider GetFunctionProvider();

        /// <summary>
        /// Create the control.
        /// </summary>
        /// <returns>
        /// The user control.
        /// </returns>
        object CreateControl();
    }
}
