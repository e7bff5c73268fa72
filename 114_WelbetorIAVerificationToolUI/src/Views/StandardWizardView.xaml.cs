/*
 * Code-behind for the standard wizard view. The constructor only loads the XAML, leaving all
 * content to the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.VerificationTool.UI.Views
{
    /// <summary>
    /// Interaction logic for StandardWizardView.xaml
    /// </summary>
    public partial class StandardWizardView : UserControl
    {
        public StandardWizardView()
        {
            InitializeComponent();
        }
    }
}
