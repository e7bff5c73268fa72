namespace Welbetor.IA.Dtm.ExpandFcw.Functions.Ui.FcwUiFunction
{
    using System.Windows.Controls;
    using Welbetor.IA.Dtm.LicenseManagement.Interface;
    using Welbetor.IA.Fcw.Interfaces;

    /// <summary>
    /// This class implements <see cref="IUiLicenseAgent"/>.
    /// </summary>
    public class UILicenseControlAgent : IUiLicenseAgent
    {
        /// <summary>
        /// IUiUserControl object
        /// </summary>
        private readonly IUiUserControlAgent uiUserControlAgent;

        /// <summary>
        /// Constructor to build <see cref="UILicenseControlAgent"/>
        /// </summary>
        /// <param name="uiUserControlAgent">Ui User Control</param>
        public UILicenseControlAgent(IUiUserControlAgent uiUserControlAgent)
        {
            // Not null-checked; a null agent fails only when CreateUIFunction is called.
            this.uiUserControlAgent = uiUserControlAgent;
        }

        /// <summary>
        /// Returns the uiUserControlAgent object as a UserControl
        /// </summary>
        /// <returns>UserControl object</returns>
        public UserControl CreateUIFunction()
        {
            // Returns null when the agent's control is not a WPF UserControl, and the caller must
            // handle that case.
            return this.uiUserControlAgent.CreateControl() as UserControl;
        }
    }
}
