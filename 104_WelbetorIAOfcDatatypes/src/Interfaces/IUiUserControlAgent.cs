namespace Welbetor.IA.Ofc.Interfaces
{
    /// <summary>
    /// UI side control-related interface
    /// </summary>
    public interface IUiUserControlAgent
    {
        /// <summary>
        /// Function provider acquisition
        /// </summary>
        IFunctionProvider LoadFunctionProvider();

        /// <summary>
        /// UI user control generation
        /// </summary>
        object CreateControl();
    }
}
