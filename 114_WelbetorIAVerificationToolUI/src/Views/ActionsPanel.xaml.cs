/*
 * Code-behind for the actions panel user control; its constructor only loads the control's XAML
 * layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.VerificationTool.UI.Model;
using System.Windows.Resources;

namespace Welbetor.IA.VerificationTool.UI.Views
{
    /// <summary>
    /// Interaction logic for ActionsPanel.xaml
    /// </summary>
    public partial class ActionsPanel : UserControl
    {
        public ActionsPanel()
        {
            InitializeComponent();
        }

    }
}
