namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF
{
    #region Using Directives

    using System.Windows.Controls;
    using Welbetor.IA.Dtm.LicenseManagement.Interface;
    using Welbetor.IA.Dyf.Fcw.Interfaces;

    #endregion Using Directives

    /// <summary>
    /// Gives the license check the wizard control that the FCW plug-in agent creates.
    /// </summary>
    public class UILicenseAgent : IUiLicenseAgent
    {
        private IUiUserControlAgent userControlAgent;

        public UILicenseAgent(IUiUserControlAgent uiUserControlAgent)
        {
            if (uiUserControlAgent == null)
            {
                throw new System.ArgumentNullException("uiUserControlAgent");
            }

            this.userControlAgent = uiUserControlAgent;
        }

        public UserControl CreateUIFunction()
        {
            // A control that is not a UserControl gives null.
            return this.userControlAgent.CreateControl() as UserControl;
        }
    }
}
