using System.Windows.Controls;
using System.Windows;

namespace Welbetor.IA.VerificationTool.UI.Views.StandardVF
{
    /// <summary>
    /// Interaction logic for VerificationResultView.xaml
    /// </summary>
    public partial class VerificationResultView : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML, so named elements exist only after it.
        /// </summary>
        public VerificationResultView()
        {
            InitializeComponent();
        }

    } //class
} //namespace
