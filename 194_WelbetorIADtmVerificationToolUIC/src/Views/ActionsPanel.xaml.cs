/*
 * Code-behind for the ActionsPanel control. Its constructor only loads the XAML content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Views
{
    /// <summary>
    /// ActionsPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class ActionsPanel : UserControl
    {
        public ActionsPanel()
        {
            InitializeComponent();
        }
    }
}
