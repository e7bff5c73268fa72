using Welbetor.IA.Dtm.LicenseManagement.Interface;
using System.Windows.Controls;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Dtm.Fcw.Functions.Ui.FcwUiFunction
{
    /// <summary>
    /// UI Function Agent class of FCW function DTM.
    /// </summary>
    public class UILicenseControlAgent : IUiLicenseAgent
    {
        /// <summary>
        ///  Iuiusercontrolagent interface of FCW UI side
        /// </summary>
        private IUiUserControlAgent uiUserControlAgent = null;

        /// <summary>
        /// initialize UILicenseControlAgent
        /// </summary>
        /// <param name="uiUserControlAgent">Iuiusercontrolagent interface of FCW UI side</param>
        public UILicenseControlAgent(IUiUserControlAgent uiUserControlAgent)
        {
            // May be null; it is only dereferenced when CreateUIFunction is called.
            this.uiUserControlAgent = uiUserControlAgent;
        }

        /// <summary>
        /// Create UIFunction
        /// </summary>
        /// <returns>UIFunction</returns>
        public UserControl CreateUIFunction()
        {
            // Returns null when the created control is not a WPF UserControl, so the caller must
            // handle a missing view.
            return uiUserControlAgent.CreateControl() as UserControl;
        }
    }
}
