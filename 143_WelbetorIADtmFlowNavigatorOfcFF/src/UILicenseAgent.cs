namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF
{
    #region Using Directives

    using System.Windows.Controls;
    using Welbetor.IA.Dtm.LicenseManagement.Interface;
    using Welbetor.IA.Ofc.Interfaces;

    #endregion Using Directives

    /// <summary>
    /// Implementation for the Management of the UserControl
    /// which is exposed to the host (i.e. FactoryHMI, PED, etc.)
    /// </summary>
    public class UILicenseAgent : IUiLicenseAgent
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UILicenseAgent" /> class.
        /// </summary>
        /// <param name="uiUserControlAgent">The UI user control agent.</param>
        /// <exception cref="System.ArgumentNullException">The specified argument was null.</exception>
        public UILicenseAgent(IUiUserControlAgent uiUserControlAgent)
        {
            // Failing here surfaces a missing agent at construction rather than at the first
            // CreateUIFunction call.
            if (uiUserControlAgent == null)
            {
                throw new System.ArgumentNullException("uiUserControlAgent");
            }

            this.userControlAgent = uiUserControlAgent;
        }

        #endregion Constructor

        #region Private Fields

        /// <summary>
        /// The UI agent.
        /// </summary>
        private IUiUserControlAgent userControlAgent;

        #endregion Private Fields

        #region IUiUserControlAgent Methods

        /// <summary>
        /// Creates the dtm function.
        /// </summary>
        /// <returns>
        /// The control.
        /// </returns>
        public UserControl CreateUIFunction()
        {
            // When the created control is not a UserControl, the as cast yields null instead of
            // throwing.
            return this.userControlAgent.CreateControl() as UserControl;
        }

        #endregion IUiUserControlAgent Methods
    }
}
